using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TransferXENAXData.Data;
using TransferXENAXData.Transfer.States;

namespace TransferXENAXData.Transfer;

/// <summary>
/// The context of the state machine: the link to the controller (TCP, serial port or HTTP), the
/// data and the events. All state callbacks run one after the other on the transfer's own thread;
/// a timer calls OnTimer of the current state every TimerTickMs, once its OnStateEnter has run.
/// </summary>
internal abstract class Transfer : ITransfer
{
    internal const int TimerTickMs = 100;
    internal const int AnswerTimeoutMs = 10000;
    internal const int ConnectTimeoutMs = 5000;
    internal const int BatchSize = 50;

    public event XenaxDataProgressHandler OnProgress;
    public event XenaxDataEventHandler OnFinished;
    public event XenaxDataErrorHandler OnError;

    public object UserContext { get; set; }
    public bool AlreadyInBootloader { get; set; }

    internal IPEndPoint EndPoint { get; }
    internal string ComPort { get; }
    internal int BaudRate { get; }
    internal bool UseTcpConnection { get; }
    internal bool UseHttp { get; }
    internal string StartCmd { get; }
    /// <summary>How often a batch of data is sent before the transfer gives up on it.</summary>
    internal int Retries { get; }
    /// <summary>Milliseconds the controller is given after accepting the start command, before data follows.</summary>
    internal int StartPauseMs { get; }
    /// <summary>What Start was handed: the data to send, or for a read the list to fill.</summary>
    internal object Data { get; private set; }

    private ITransferState state;
    /// <summary>The state whose OnStateEnter has run (or the start state): only it gets OnTimer.</summary>
    private ITransferState entered;
    private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
    private Timer timer;
    private int timerQueued;
    private int ended;
    private bool closed;
    private TcpClient tcpClient;
    private SerialPort serialPort;
    private Stream link;
    private readonly Queue<string> sentCmds = new Queue<string>();
    private readonly StringBuilder pending = new StringBuilder();
    private volatile bool waiting;
    private DateTime waitSince;

    protected Transfer(IPEndPoint ipEnd, ITransferState startState, string startCmd, int retries, int startPauseMs, bool useHTTP = false)
        : this(startState, startCmd, retries, startPauseMs)
    {
        EndPoint = ipEnd;
        UseTcpConnection = true;
        UseHttp = useHTTP;
    }

    protected Transfer(string cPort, int baudRate, ITransferState startState, string startCmd, int retries, int startPauseMs)
        : this(startState, startCmd, retries, startPauseMs)
    {
        ComPort = cPort;
        BaudRate = baudRate;
    }

    private Transfer(ITransferState startState, string startCmd, int retries, int startPauseMs)
    {
        StartCmd = startCmd;
        Retries = Math.Max(1, retries);
        StartPauseMs = startPauseMs;
        state = startState;
        state.Context = this;
        Thread loop = new Thread(() =>
        {
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    RaiseOnError(new TransferXENAXError(99, ex.Message));
                    SetState(new Closed());
                }
            }
        });
        loop.IsBackground = true;
        loop.Start();
    }

    public void Start(object data)
    {
        Data = data;
        entered = state;
        timer = new Timer(_ =>
        {
            if (Interlocked.Exchange(ref timerQueued, 1) == 0)
                Post(() => { timerQueued = 0; if (state == entered) state.OnTimer(); });
        }, null, TimerTickMs, TimerTickMs);
        state.OnStart();
    }

    public void Start(List<List<string>> data)
    {
        Start((object)data);
    }

    public void Cancel()
    {
        Post(() => state.OnCancel());
    }

    internal void SetState(ITransferState newState)
    {
        if (closed)
            return;
        state = newState;
        state.Context = this;
        Post(() => { if (state == newState) { entered = newState; newState.OnStateEnter(); } });
    }

    private void Post(Action action)
    {
        try
        {
            if (!queue.IsAddingCompleted)
                queue.Add(action);
        }
        catch (InvalidOperationException) { }
    }

    #region Events
    internal void RaiseOnProgress(int percent)
    {
        if (ended == 0)
            OnProgress?.Invoke(this, new TransferXENAXProgress(percent));
    }

    /// <summary>Finished and error are exclusive: only the first of them is raised.</summary>
    internal void RaiseOnFinished()
    {
        if (Interlocked.Exchange(ref ended, 1) == 0)
            OnFinished?.Invoke(this);
    }

    internal void RaiseOnError(TransferXENAXError error)
    {
        if (Interlocked.Exchange(ref ended, 1) == 0)
            OnError?.Invoke(this, error);
    }
    #endregion

    #region Link
    internal bool OpenTcp()
    {
        CloseLink();
        DateTime deadline = DateTime.Now.AddMilliseconds(ConnectTimeoutMs);
        do
        {
            TcpClient client = new TcpClient();
            try
            {
                if (client.ConnectAsync(EndPoint.Address, EndPoint.Port).Wait(1000) && client.Connected)
                {
                    tcpClient = client;
                    link = client.GetStream();
                    return true;
                }
            }
            catch (AggregateException) { }
            client.Close();
            Thread.Sleep(300);
        } while (DateTime.Now < deadline && !closed);
        return false;
    }

    internal void OpenSerial()
    {
        CloseLink();
        serialPort = new SerialPort(ComPort, BaudRate);
        try
        {
            serialPort.Open();
            link = serialPort.BaseStream;
        }
        catch (IOException)
        {
            // a pseudo-terminal has no modem lines for the port to set: it is used as a plain stream
            serialPort = null;
            link = new FileStream(ComPort, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        }
    }

    private void CloseLink()
    {
        pending.Clear();
        sentCmds.Clear();
        waiting = false;
        link?.Close();
        tcpClient?.Close();
        serialPort?.Close();
        link = null;
        tcpClient = null;
        serialPort = null;
    }

    /// <summary>Sends one command line; the controller echoes it before its answer.</summary>
    internal void SendCmd(string cmd)
    {
        sentCmds.Enqueue(cmd);
        byte[] bytes = Encoding.ASCII.GetBytes(cmd + "\r");
        link.Write(bytes, 0, bytes.Length);
        link.Flush();
    }

    /// <summary>
    /// Waits in the background for the answers to the last count commands, each ending with the
    /// '>' prompt, and hands them to OnCommand of the current state without their echoes.
    /// </summary>
    internal void GetResponse(int count = 1)
    {
        Stream stream = link;
        waiting = true;
        waitSince = DateTime.Now;
        new Thread(() =>
        {
            try
            {
                List<string> answers = new List<string>();
                for (int i = 0; i < count; i++)
                    answers.Add(ReadAnswer(stream));
                string text = string.Join(">", answers);
                Post(() =>
                {
                    if (!waiting || stream != link)
                        return;
                    waiting = false;
                    state.OnCommand(text);
                });
            }
            catch (Exception) { }   // a dropped link leaves the answer overdue for OnTimer
        }) { IsBackground = true }.Start();
    }

    private string ReadAnswer(Stream stream)
    {
        byte[] buffer = new byte[4096];
        int end;
        while ((end = pending.ToString().IndexOf('>')) < 0)
        {
            int n = stream.Read(buffer, 0, buffer.Length);
            if (n <= 0)
                throw new IOException("Link closed");
            pending.Append(Encoding.ASCII.GetString(buffer, 0, n));
        }
        string answer = pending.ToString(0, end);
        pending.Remove(0, end + 1);
        string echo = sentCmds.Count > 0 ? sentCmds.Dequeue() : null;
        answer = answer.TrimStart('\r', '\n');
        if (echo != null && answer.StartsWith(echo))
            answer = answer.Substring(echo.Length).TrimStart('\r', '\n');
        return answer;
    }

    internal bool AnswerOverdue()
    {
        return waiting && (DateTime.Now - waitSince).TotalMilliseconds > AnswerTimeoutMs;
    }

    /// <summary>True when one of the answers starts with "?": the controller refused the command.</summary>
    internal static bool IsRefused(string answer)
    {
        return answer.Split('>').Any(a => a.TrimStart().StartsWith("?"));
    }
    #endregion

    #region Data
    /// <summary>The lines of what Start was handed: batches, lines, text or an application.</summary>
    internal List<string> DataLines()
    {
        switch (Data)
        {
            case List<List<string>> batches:
                return batches.SelectMany(b => b).ToList();
            case XenaxApplication app:
                return SplitLines(string.Join("\n", app.Application));
            case string text:
                return SplitLines(text);
            case IEnumerable<string> lines:
                return lines.ToList();
            default:
                return new List<string>();
        }
    }

    /// <summary>The data in batches: as handed over, or its lines cut into batches of BatchSize.</summary>
    internal List<List<string>> DataBatches()
    {
        if (Data is List<List<string>> batches)
            return batches;
        List<string> lines = DataLines();
        List<List<string>> result = new List<List<string>>();
        for (int i = 0; i < lines.Count; i += BatchSize)
            result.Add(lines.Skip(i).Take(BatchSize).ToList());
        return result;
    }

    internal static List<string> SplitLines(string text)
    {
        return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>Puts the lines read from the controller into the list Start was handed.</summary>
    internal void StoreReceived(IEnumerable<string> lines)
    {
        if (Data is List<string> target)
        {
            target.Clear();
            target.AddRange(lines);
        }
    }
    #endregion

    public void Dispose()
    {
        closed = true;
        timer?.Dispose();
        CloseLink();
        queue.CompleteAdding();
    }
}
