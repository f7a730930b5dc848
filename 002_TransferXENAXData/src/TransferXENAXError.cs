namespace TransferXENAXData
{
  /// <summary>
  /// Error reported by a transfer: a code and, where there is one, the reason in words.
  /// </summary>
  public class TransferXENAXError
  {
    public int Code { get; }
    public string Message { get; }

    public TransferXENAXError(int code, string message = null)
    {
      Code = code;
      Message = message;
    }

    public override string ToString()
    {
      return string.IsNullOrEmpty(Message) ? "Error " + Code : "Error " + Code + ": " + Message;
    }
  }

  /// <summary>
  /// Progress of a transfer in percent of its data.
  /// </summary>
  public class TransferXENAXProgress
  {
    public int Percent { get; }

    public TransferXENAXProgress(int percent)
    {
      Percent = percent;
    }
  }
}
