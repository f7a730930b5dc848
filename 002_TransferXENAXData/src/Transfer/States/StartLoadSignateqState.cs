/*
 * Starts a Signateq load through the TCP open state if UseTcpConnection is set, else the serial
 * one, passing LoadTyp.Signateq.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadSignateqState : BaseState
    {
        public override void OnStart()
        {
            if (Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.Signateq));
            else
                Context.SetState(new OpenSerialConnectionState(LoadTyp.Signateq));
        }
    }
}
