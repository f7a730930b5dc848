/*
 * Fetches the application text with one GET, stores its lines in the caller's list, reports 100
 * percent and finishes. A web or I/O error goes to Fail, which raises error 95.
 */
using System;
using System.Net;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Reads the application of an Xvi48 controller with one HTTP GET.
    /// </summary>
    internal class GetServoAppHttpState : HttpState
    {
        public override void OnStateEnter()
        {
            string text;
            try
            {
                text = Request("GET", null);
            }
            catch (Exception ex) when (ex is WebException || ex is System.IO.IOException)
            {
                Fail(ex);
                return;
            }
            Context.StoreReceived(Transfer.SplitLines(text));
            Context.RaiseOnProgress(100);
            Context.RaiseOnFinished();
            Context.SetState(new Closed());
        }
    }
}
