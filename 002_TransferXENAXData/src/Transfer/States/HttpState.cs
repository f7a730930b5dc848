/*
 * Gives the HTTP states the application URL, a blocking request and a shared failure path.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Common part of the HTTP states of the Xvi48 type: the application lives at /application on
    /// the controller's web server.
    /// </summary>
    internal abstract class HttpState : BaseState
    {
        protected string ApplicationUrl()
        {
            return "http://" + Context.EndPoint.Address + ":" + Context.EndPoint.Port + "/application";
        }

        protected string Request(string method, string body)
        {
            // Runs on the caller's thread until the answer arrives, using the transfer's answer
            // timeout and no proxy.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ApplicationUrl());
            request.Method = method;
            request.Timeout = Transfer.AnswerTimeoutMs;
            request.Proxy = null;
            // A body is sent as UTF-8 JSON, with its length set before the request stream is
            // written.
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json";
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            // HTTP error statuses and timeouts come out as WebException, which the calling state
            // passes to Fail.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        protected void Fail(Exception ex)
        {
            // Because finish and error are exclusive, this error is not raised after an earlier
            // finish or error.
            Context.RaiseOnError(new TransferXENAXError(95, ex.Message));
            Context.SetState(new Closed());
        }
    }
}
