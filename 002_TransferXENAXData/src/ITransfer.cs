/*
 * Defines a disposable XENAX data transfer that callers start or cancel, with progress, completion
 * and errors reported through events.
 */
using System.Collections.Generic;

namespace TransferXENAXData
{
  /// <summary>
  /// Each handler receives the sending transfer, so one handler can serve several transfers.
  /// </summary>
  public delegate void XenaxDataProgressHandler(ITransfer transfer, TransferXENAXProgress progress);
  public delegate void XenaxDataEventHandler(ITransfer transfer);
  public delegate void XenaxDataErrorHandler(ITransfer transfer, TransferXENAXError error);

  public interface ITransfer : System.IDisposable
  {
    event XenaxDataProgressHandler OnProgress;
    event XenaxDataEventHandler OnFinished;
    event XenaxDataErrorHandler OnError;

    object UserContext { get; set; }
    bool AlreadyInBootloader { get; set; }

    void Start(object data);
    void Start(List<List<string>> data);
    void Cancel();
  }

}
