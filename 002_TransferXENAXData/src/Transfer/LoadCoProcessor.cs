using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

/// <summary>
/// Uploads a co-processor image with "LCOP", using the same base arguments as LoadSMU.
/// </summary>
internal class LoadCoProcessor : Transfer
{
    public LoadCoProcessor(IPEndPoint ipEnd) : base(ipEnd, new StartLoadCoProcessorState(), "LCOP", 1, 1000) { }

    public LoadCoProcessor(string cPort, int baudRate) : base(cPort, baudRate, new StartLoadCoProcessorState(), "LCOP", 1, 1000) { }
}
