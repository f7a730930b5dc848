namespace TransferXENAXData.Transfer.States
{
  internal interface ITransferState
  {
    /// <summary>
    /// Owning transfer that each state acts on; set before the state is used.
    /// </summary>
    Transfer Context { get; set; }

    void OnStateEnter();    // on entering the state
    void OnStart();         // when Start() is called
    void OnCancel();        // when a cancel is asked for
    void OnTimer();         // timer event
    void OnCommand(string cmd); // command handling
  }
}
