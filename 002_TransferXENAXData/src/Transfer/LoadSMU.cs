/*
 * Builds a Transfer starting in StartLoadSMUState, with "LSMU", 1 and 1000, from an IP endpoint or
 * port and baud rate.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class LoadSMU : Transfer
{
    public LoadSMU(IPEndPoint ipEnd) : base(ipEnd, new StartLoadSMUState(), "LSMU", 1, 1000) { }

    public LoadSMU(string cPort, int baudRate) : base(cPort, baudRate, new StartLoadSMUState(), "LSMU", 1, 1000) { }
}
