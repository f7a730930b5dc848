using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Default behaviour of every state: a refused command ("?") and an answer that does not come
    /// in time end the transfer with an error.
    /// </summary>
    internal abstract class BaseState : ITransferState
    {
        public Transfer Context { get; set; }

        public virtual void OnStateEnter() { }

        public virtual void OnStart() { }

        public virtual void OnCancel()
        {
            Context.SetState(new Closed());
        }

        public virtual void OnTimer()
        {
            if (Context.AnswerOverdue())
            {
                Context.RaiseOnError(new TransferXENAXError(91, "No answer from controller"));
                Context.SetState(new Closed());
            }
        }

        public virtual void OnCommand(string cmd)
        {
            if (Transfer.IsRefused(cmd))
            {
                Context.RaiseOnError(new TransferXENAXError(90, "Command refused: " + cmd.Trim()));
                Context.SetState(new Closed());
            }
        }

        /// <summary>
        /// Opens the network link of the context; false when the controller does not accept it in time.
        /// </summary>
        protected bool tcp_open()
        {
            return Context.OpenTcp();
        }

        /// <summary>
        /// Pings the controller up to count times, one second apart, until it answers.
        /// </summary>
        protected bool pingXenax(int count)
        {
            using (Ping ping = new Ping())
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        if (ping.Send(Context.EndPoint.Address, 1000).Status == IPStatus.Success)
                            return true;
                    }
                    catch (PingException) { }
                    System.Threading.Thread.Sleep(1000);
                }
            }
            return false;
        }
    }
}
