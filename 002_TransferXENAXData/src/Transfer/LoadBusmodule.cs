/*
 * Builds a Transfer starting in StartLoadBusModuleFWState from an IP endpoint or a port name and
 * baud rate, with identical arguments.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class LoadBusmodule : Transfer
{
    public LoadBusmodule(IPEndPoint ipEnd) : base(ipEnd, new StartLoadBusModuleFWState(), "LBUS", 3, 100) { }

    public LoadBusmodule(string cPort, int baudRate) : base(cPort, baudRate, new StartLoadBusModuleFWState(), "LBUS", 3, 100) { }
}
