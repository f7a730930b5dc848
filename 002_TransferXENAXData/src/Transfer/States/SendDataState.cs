/*
 * Walks the batches from DataBatches one at a time. SendBatch writes every line of the current
 * batch and waits for that many answers. OnCommand then either moves on to the next batch or sends
 * the refused one again. The tries field counts sends of the current batch, and starting marks
 * that only the answer to the firmware start is still awaited.
 */
using System.Collections.Generic;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Sends the data batch by batch, each line a command that the controller answers. A refused
    /// batch is sent again up to Retries times. Firmware ends by starting it with "s".
    /// </summary>
    internal class SendDataState : BaseState
    {
        private readonly LoadTyp loadTyp;
        private List<List<string>> batches;
        private int batch;
        private int tries;
        private bool starting;

        public SendDataState(LoadTyp loadTyp)
        {
            this.loadTyp = loadTyp;
        }

        public override void OnStateEnter()
        {
            batches = Context.DataBatches();
            SendBatch();
        }

        private void SendBatch()
        {
            // Past the last batch; with no data at all, this point is reached on entry.
            if (batch >= batches.Count)
            {
                if (loadTyp == LoadTyp.Firmware)
                {
                    starting = true;
                    Context.SendCmd("s");
                    Context.GetResponse();
                    return;
                }
                Context.RaiseOnFinished();
                Context.SetState(new Closed());
                return;
            }
            tries++;
            foreach (string line in batches[batch])
                Context.SendCmd(line);
            Context.GetResponse(batches[batch].Count);
        }

        public override void OnCommand(string cmd)
        {
            // This is the answer to "s". A refusal raises error 90 first, so the finish that
            // follows is not raised.
            if (starting)
            {
                base.OnCommand(cmd);
                Context.RaiseOnFinished();
                Context.SetState(new Closed());
                return;
            }
            if (Transfer.IsRefused(cmd))
            {
                // With Retries at 1, the first refusal already ends the transfer.
                if (tries >= Context.Retries)
                {
                    base.OnCommand(cmd);
                    return;
                }
            }
            else
            {
                batch++;
                tries = 0;
                // For example, after 3 of 8 batches the progress is 37 percent, by integer
                // division.
                Context.RaiseOnProgress(batch * 100 / batches.Count);
            }
            SendBatch();
        }
    }
}
