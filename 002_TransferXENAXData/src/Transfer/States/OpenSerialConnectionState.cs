using System;

namespace TransferXENAXData.Transfer.States
{
    /// <summary>
    /// Opens the serial port, then goes on by the load type like the network path.
    /// </summary>
    internal class OpenSerialConnectionState : BaseState
    {
        private readonly LoadTyp loadTyp;

        public OpenSerialConnectionState(LoadTyp loadTyp)
        {
            this.loadTyp = loadTyp;
        }

        public override void OnStateEnter()
        {
            try
            {
                Context.OpenSerial();
            }
            catch (Exception ex)
            {
                Context.RaiseOnError(new TransferXENAXError(94, ex.Message));
                Context.SetState(new Closed());
                return;
            }
            Context.SetState(OpenTCPConnectionState.NextState(Context, loadTyp));
        }
    }
}
