/*
 * Restarts the controller by sending one command on entry and waiting for its reply. When the
 * reply arrives, the state pauses, checks the controller with pingXenax and reports success or
 * error. Every path ends in Closed.
 */
using System;
using System.Threading;

namespace TransferXENAXData.Transfer.States
{
    internal class ResetControllerState : BaseState
    {
        int rebootTimeout = 2000;
        SimpleTimer timer;
        public override void OnStateEnter()
        {
            // The state's overall deadline is 2 × 2000 + 20000 = 24000 ms, checked in OnTimer.
            timer = new SimpleTimer(TimeSpan.FromMilliseconds(2 * rebootTimeout + 20000));

            if (Context.AlreadyInBootloader)
                Context.SendCmd("s");
            else
                Context.SendCmd(Context.StartCmd);

            Context.GetResponse();
        }

        public override void OnCommand(string cmd)
        {
            base.OnCommand(cmd);

            // Blocks the calling thread for 2000 ms before pinging.
            Thread.Sleep(rebootTimeout);

            if (pingXenax(30))
            {
                Context.RaiseOnFinished();
            }
            else
            {
                Context.RaiseOnError(new TransferXENAXError(96));
            }

            Context.SetState(new Closed());
        }

        public override void OnTimer()
        {
            if (timer.IsTimeout())
            {
                base.OnTimer();
                Context.RaiseOnError(new TransferXENAXError(96));
                Context.SetState(new Closed());
            }
        }
    }
}
