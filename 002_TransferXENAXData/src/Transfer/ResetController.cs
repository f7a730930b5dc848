/*
 * Builds a Transfer for an IP endpoint only, starting in StartResetController.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class ResetController : Transfer
{
    public ResetController(IPEndPoint ipEnd) : base(ipEnd, new StartResetController(), "RESO", 2, 800) { }
}
