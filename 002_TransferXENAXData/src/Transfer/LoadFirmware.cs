/*
 * Builds a Transfer starting in StartLoadFWState with a null string; the IP route passes 3 and 0,
 * the port route 1 and 100.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class LoadFirmware : Transfer
{
    public LoadFirmware(IPEndPoint ipEnd) : base(ipEnd, new StartLoadFWState(), null, 3, 0) { }

    public LoadFirmware(string cPort, int baudRate) : base(cPort, baudRate, new StartLoadFWState(), null, 1, 100)
    { }
}
