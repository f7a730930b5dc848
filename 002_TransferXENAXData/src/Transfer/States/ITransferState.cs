namespace TransferXENAXData.Transfer.States
{
  internal interface ITransferState
  {
    /// <summary>
    /// Owning transfer that each state acts on; set before the state is used.
    /// </summary>
    Transfer Context { get; set; }

    void OnStateEnter();    // 상태 진입 시
    void OnStart();         // Start() 요청되었을 때
    void OnCancel();        // 취소 요청 시
    void OnTimer();         // 타이머 이벤트
    void OnCommand(string cmd); // 명령 처리
  }
}
