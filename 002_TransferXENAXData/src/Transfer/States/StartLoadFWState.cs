/*
 * Starts a firmware load through the TCP open state if UseTcpConnection is set, else the serial
 * one, passing LoadTyp.Firmware.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadFWState : BaseState
    {
        public override void OnStart()
        {
            if (Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.Firmware));
            else
                Context.SetState(new OpenSerialConnectionState(LoadTyp.Firmware));
        }
    }
}
