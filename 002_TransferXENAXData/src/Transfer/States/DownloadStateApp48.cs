/*
 * Sends all data lines, joined by newlines, in one POST. A web or I/O failure goes to Fail and
 * stops there; otherwise it reports 100 percent, then finished, then closes.
 */
using System;
using System.Net;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Sends the application to an Xvi48 controller in one HTTP POST.
    /// </summary>
    internal class DownloadStateApp48 : HttpState
    {
        public override void OnStateEnter()
        {
            try
            {
                Request("POST", string.Join("\n", Context.DataLines()));
            }
            catch (Exception ex) when (ex is WebException || ex is System.IO.IOException)
            {
                Fail(ex);
                return;
            }
            Context.RaiseOnProgress(100);
            Context.RaiseOnFinished();
            Context.SetState(new Closed());
        }
    }
}
