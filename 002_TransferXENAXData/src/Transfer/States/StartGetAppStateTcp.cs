/*
 * Starts reading the application from the controller by opening a TCP connection with
 * LoadTyp.GetApplication when UseTcpConnection is set.
 */
using System;

namespace TransferXENAXData.Transfer.States
{
    internal class StartGetAppStateTcp : BaseState
    {
        public override void OnStart()
        {
            if(Context.UseTcpConnection)
                Context.SetState(new OpenTCPConnectionState(LoadTyp.GetApplication));
            else
                throw new NotImplementedException("Serial interface application download not supported currently!");
        }

        /// <summary>
        /// An empty override means timer ticks in this state do nothing.
        /// </summary>
        public override void OnTimer()
        {
        }
    }
}
