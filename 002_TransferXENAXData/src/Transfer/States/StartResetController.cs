/*
 * Starts a controller reset by opening TCP with LoadTyp.Reset, whatever UseTcpConnection holds.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartResetController : BaseState
    {
        public override void OnStart()
        {
            Context.SetState(new OpenTCPConnectionState(LoadTyp.Reset));
        }
    }
}
