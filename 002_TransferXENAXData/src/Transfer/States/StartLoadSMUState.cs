/*
 * Starts an SMU load through the TCP open state if UseTcpConnection is set, else the serial one,
 * passing LoadTyp.SMU.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadSMUState : BaseState
    {
        public override void OnStart()
        {
            if (Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.SMU));
            else
                Context.SetState(new OpenSerialConnectionState(LoadTyp.SMU));
        }
    }
}
