/*
 * Starts a bus module firmware load through the TCP open state if UseTcpConnection is set, else
 * the serial one, passing LoadTyp.Busmodule.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadBusModuleFWState : BaseState
    {
        public override void OnStart()
        {
            if (Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.Busmodule));
            else
                Context.SetState(new OpenSerialConnectionState(LoadTyp.Busmodule));
        }
    }
}
