/*
 * Starts an application load through the TCP open state if UseTcpConnection is set, else the
 * serial one, passing LoadTyp.Applikation.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadAppState : BaseState
    {
        public override void OnStart()
        {
            if (Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.Applikation));
            else
                Context.SetState(new OpenSerialConnectionState(LoadTyp.Applikation));
        }
    }
}
