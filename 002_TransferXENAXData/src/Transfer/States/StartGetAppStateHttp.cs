/*
 * Starts reading the application over HTTP by switching straight to GetServoAppHttpState.
 */
namespace TransferXENAXData.Transfer.States
{
    internal class StartGetAppStateHttp : BaseState
    {
        public override void OnStart()
        {
            Context.SetState(new GetServoAppHttpState());
        }
    }
}
