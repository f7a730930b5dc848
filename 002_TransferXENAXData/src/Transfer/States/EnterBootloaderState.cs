using System.Threading;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Restarts a running controller with "RESO" so that its bootloader can be caught, then finds
    /// the bootloader again: over the network on a new link, over a serial port on the same one.
    /// </summary>
    internal class EnterBootloaderState : BaseState
    {
        public override void OnStateEnter()
        {
            Context.SendCmd("RESO");
            Context.GetResponse();
        }

        public override void OnCommand(string cmd)
        {
            base.OnCommand(cmd);
            if (Transfer.IsRefused(cmd))
                return;
            if (Context.UseTcpConnection)
            {
                Context.SetState(new ReOpenTcpConnection());
            }
            else
            {
                Thread.Sleep(500);
                Context.SetState(new DetectBootloaderState());
            }
        }
    }
}
