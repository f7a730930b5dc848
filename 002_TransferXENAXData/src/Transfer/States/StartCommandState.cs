using System.Threading;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Sends the start command of the transfer. A load then sends its data; a read takes the
    /// application from the answer.
    /// </summary>
    internal class StartCommandState : BaseState
    {
        private readonly LoadTyp loadTyp;

        public StartCommandState(LoadTyp loadTyp)
        {
            this.loadTyp = loadTyp;
        }

        public override void OnStateEnter()
        {
            Context.SendCmd(Context.StartCmd);
            Context.GetResponse();
        }

        public override void OnCommand(string cmd)
        {
            base.OnCommand(cmd);
            if (Transfer.IsRefused(cmd))
                return;
            if (loadTyp == LoadTyp.GetApplication)
            {
                Context.StoreReceived(Transfer.SplitLines(cmd));
                Context.RaiseOnProgress(100);
                Context.RaiseOnFinished();
                Context.SetState(new Closed());
                return;
            }
            Thread.Sleep(Context.StartPauseMs);
            Context.SetState(new SendDataState(loadTyp));
        }
    }
}
