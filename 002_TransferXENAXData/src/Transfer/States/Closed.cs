/*
 * A state that disposes its Context as soon as it is entered.
 */
namespace TransferXENAXData.Transfer.States;

internal class Closed : BaseState
{
    public override void OnStateEnter()
    {
        Context.Dispose();
    }
}
