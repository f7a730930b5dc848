/*
 * Starts the App48 load by switching straight to DownloadStateApp48, with no connection state in
 * between.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadApp48 : BaseState
    {
        public override void OnStart()
        {
            Context.SetState(new DownloadStateApp48());
        }
    }
}
