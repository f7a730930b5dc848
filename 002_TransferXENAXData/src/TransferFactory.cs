/*
 * Creates one transfer per call and returns it as ITransfer. Loading and reading the application
 * take an HTTP flag. The other loads come in a network form and a serial-port form. A reset has
 * only a network form.
 */
using System.Net;
using TransferXENAXData.Transfer;

namespace TransferXENAXData
{
  /// <summary>
  /// The public way to the transfers: each method creates one transfer to a controller, over the
  /// network (endpoint), a serial port (port and baud rate) or HTTP where the type offers it.
  /// </summary>
  public static class TransferFactory
  {
    public static ITransfer LoadApplication(IPEndPoint ipEnd, bool useHTTP = false)
    {
      // When the flag is false, the endpoint-only constructor is called, not one given false as
      // its second argument.
      return useHTTP ? new LoadApplication(ipEnd, true) : new LoadApplication(ipEnd);
    }

    /// <summary>
    /// Serial forms have no HTTP flag. The port name and baud rate are kept for opening the port
    /// later.
    /// </summary>
    public static ITransfer LoadApplication(string cPort, int baudRate)
    {
      return new LoadApplication(cPort, baudRate);
    }

    public static ITransfer GetApplication(IPEndPoint ipEnd, bool useHTTP = false)
    {
      return useHTTP ? new GetApplication(ipEnd, true) : new GetApplication(ipEnd);
    }

    public static ITransfer LoadFirmware(IPEndPoint ipEnd) => new LoadFirmware(ipEnd);

    public static ITransfer LoadFirmware(string cPort, int baudRate) => new LoadFirmware(cPort, baudRate);

    public static ITransfer LoadBusmodule(IPEndPoint ipEnd) => new LoadBusmodule(ipEnd);

    public static ITransfer LoadBusmodule(string cPort, int baudRate) => new LoadBusmodule(cPort, baudRate);

    public static ITransfer LoadSMU(IPEndPoint ipEnd) => new LoadSMU(ipEnd);

    public static ITransfer LoadSMU(string cPort, int baudRate) => new LoadSMU(cPort, baudRate);

    public static ITransfer LoadSignateq(IPEndPoint ipEnd) => new LoadSignateq(ipEnd);

    public static ITransfer LoadSignateq(string cPort, int baudRate) => new LoadSignateq(cPort, baudRate);

    public static ITransfer LoadCoProcessor(IPEndPoint ipEnd) => new LoadCoProcessor(ipEnd);

    public static ITransfer LoadCoProcessor(string cPort, int baudRate) => new LoadCoProcessor(cPort, baudRate);

    /// <summary>
    /// A reset can only be created with an endpoint; there is no serial-port overload.
    /// </summary>
    public static ITransfer ResetController(IPEndPoint ipEnd) => new ResetController(ipEnd);
  }
}
