using System.Threading;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Asks the controller for its version; a bootloader names itself with "BOOT". Until it does,
    /// the question is repeated, then the firmware is sent.
    /// </summary>
    internal class DetectBootloaderState : BaseState
    {
        private const int maxTries = 10;
        private int tries;

        public override void OnStateEnter()
        {
            tries++;
            Context.SendCmd("ver");
            Context.GetResponse();
        }

        public override void OnCommand(string cmd)
        {
            if (cmd.Contains("BOOT"))
            {
                Context.AlreadyInBootloader = true;
                Context.SetState(new SendDataState(LoadTyp.Firmware));
            }
            else if (tries < maxTries)
            {
                Thread.Sleep(500);
                OnStateEnter();
            }
            else
            {
                Context.RaiseOnError(new TransferXENAXError(97, "Bootloader not detected"));
                Context.SetState(new Closed());
            }
        }
    }
}
