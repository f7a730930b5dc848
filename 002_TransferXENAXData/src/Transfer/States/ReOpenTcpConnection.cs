/*
 * Reopens the TCP connection through the inherited tcp_open. A false return or an exception raises
 * an error and moves to Closed.
 */
using System;

namespace TransferXENAXData.Transfer.States
{
    internal class ReOpenTcpConnection : OpenTCPConnectionState
    {
        public override void OnStateEnter()
        {
            try
            {
                if (!tcp_open())             
                {

                    Context.RaiseOnError(new TransferXENAXError(92));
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
            // Only reached when tcp_open returned true, because both failure paths return first;
            // detection of the bootloader follows.
            Context.SetState(new DetectBootloaderState());
        }
    }
}
