/*
 * Builds a Transfer starting in StartLoadSignateqState, with "LSIG", 1 and 1000, from an IP
 * endpoint or a port and baud rate.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class LoadSignateq : Transfer
{
    public LoadSignateq(IPEndPoint ipEnd) : base(ipEnd, new StartLoadSignateqState(), "LSIG", 1, 1000) { }

    public LoadSignateq(string cPort, int baudRate) : base(cPort, baudRate, new StartLoadSignateqState(), "LSIG", 1, 1000) { }
}
