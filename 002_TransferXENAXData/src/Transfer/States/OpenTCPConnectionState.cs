using System;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Opens the network link, then goes on by the load type.
    /// </summary>
    internal class OpenTCPConnectionState : BaseState
    {
        protected readonly LoadTyp loadTyp;

        public OpenTCPConnectionState(LoadTyp loadTyp)
        {
            this.loadTyp = loadTyp;
        }

        protected OpenTCPConnectionState() { }

        public override void OnStateEnter()
        {
            try
            {
                if (!tcp_open())
                {
                    Context.RaiseOnError(new TransferXENAXError(92, "Controller not reachable"));
                    Context.SetState(new Closed());
                    return;
                }
            }
            catch (Exception ex)
            {
                Context.RaiseOnError(new TransferXENAXError(93, ex.Message));
                Context.SetState(new Closed());
                return;
            }
            Context.SetState(NextState(Context, loadTyp));
        }

        /// <summary>
        /// The state that follows an opened link: a reset restarts the controller, firmware goes
        /// through the bootloader, the other loads begin with their start command.
        /// </summary>
        internal static ITransferState NextState(Transfer context, LoadTyp loadTyp)
        {
            switch (loadTyp)
            {
                case LoadTyp.Reset:
                    return new ResetControllerState();
                case LoadTyp.Firmware:
                    if (context.AlreadyInBootloader)
                        return new DetectBootloaderState();
                    return new EnterBootloaderState();
                default:
                    return new StartCommandState(loadTyp);
            }
        }
    }
}
