/*
 * Starts a co-processor load through the TCP open state if UseTcpConnection is set, else the
 * serial one, passing LoadTyp.CoProcessor.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartLoadCoProcessorState : BaseState
    {
        public override void OnStart()
        {
            if (Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.CoProcessor));
            else
                Context.SetState(new OpenSerialConnectionState(LoadTyp.CoProcessor));
        }
    }
}
