/*
 * Builds a Transfer for an IP endpoint that starts in StartGetAppStateTcp, or in
 * StartGetAppStateHttp when useHTTP is given.
 */
using System.Net;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

internal class GetApplication : Transfer
{
    public GetApplication(IPEndPoint ipEnd) : base(ipEnd, new StartGetAppStateTcp(), "SAPP", 2, 800) { }

    public GetApplication(IPEndPoint ipEnd, bool useHTTP) : base(ipEnd, new StartGetAppStateHttp(), "SAPP", 2, 800, useHTTP) { }
}
