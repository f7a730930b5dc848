/*
 * Builds a Transfer with "LAPP", 2 and 800 in three ways: IP with StartLoadAppState, IP with
 * useHTTP and StartLoadApp48, or port name and baud rate.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class LoadApplication : Transfer
{
    public LoadApplication(IPEndPoint ipEnd) : base(ipEnd, new StartLoadAppState(), "LAPP", 2, 800) { }

    public LoadApplication(IPEndPoint ipEnd, bool useHTTP) : base(ipEnd, new StartLoadApp48(), "LAPP", 2, 800, useHTTP) { }

    public LoadApplication(string cPort, int baudRate) : base(cPort, baudRate, new StartLoadAppState(), "LAPP", 2, 800) { }
}
