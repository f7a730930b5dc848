// REPLACEMENT for the Tftp.Net package (not served by any registry here): only the members the
// program calls. A real TFTP write (RFC 1350) over UDP: write request, 512-byte data blocks, each
// acknowledged by the receiver.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tftp.Net
{
    /// <summary>
    /// Performs TFTP uploads: Start spawns a background thread that sends a write request, then
    /// sends the stream in 512-byte data blocks to whichever endpoint acknowledged the request.
    /// Each packet is resent up to five times, with a 2-second receive timeout, until the ack with
    /// its block number arrives; an unmatched reply also uses up a try. A block shorter than 512
    /// bytes, possibly empty, ends the transfer. OnFinished fires on success and OnError on socket,
    /// I/O or TFTP errors, and then the socket is closed.
    /// </summary>
    public delegate void TftpEventHandler(ITftpTransfer transfer);
    public delegate void TftpProgressHandler(ITftpTransfer transfer, TftpTransferProgress progress);
    public delegate void TftpErrorHandler(ITftpTransfer transfer, TftpTransferError error);

    public enum TftpTransferMode { netascii, octet }

    public class TftpTransferProgress
    {
        public long TransferredBytes { get; }
        public long TotalBytes { get; }

        public TftpTransferProgress(long transferred, long total)
        {
            TransferredBytes = transferred;
            TotalBytes = total;
        }
    }

    public class TftpTransferError
    {
        private readonly string message;

        public TftpTransferError(string message)
        {
            this.message = message;
        }

        public override string ToString() => message;
    }

    public interface ITftpTransfer : IDisposable
    {
        event TftpProgressHandler OnProgress;
        event TftpEventHandler OnFinished;
        event TftpErrorHandler OnError;
        TftpTransferMode TransferMode { get; set; }
        object UserContext { get; set; }
        void Start(Stream data);
    }

    public class TftpClient
    {
        private readonly IPEndPoint server;

        public TftpClient(string host, int port = 69)
        {
            server = new IPEndPoint(IPAddress.Parse(host), port);
        }

        public ITftpTransfer Upload(string filename)
        {
            return new UploadTransfer(server, filename);
        }

        private class UploadTransfer : ITftpTransfer
        {
            private const int BlockSize = 512;
            private const int Retries = 5;
            private readonly IPEndPoint server;
            private readonly string filename;
            private readonly UdpClient udp = new UdpClient();

            public event TftpProgressHandler OnProgress;
            public event TftpEventHandler OnFinished;
            public event TftpErrorHandler OnError;
            public TftpTransferMode TransferMode { get; set; } = TftpTransferMode.octet;
            public object UserContext { get; set; }

            public UploadTransfer(IPEndPoint server, string filename)
            {
                this.server = server;
                this.filename = filename;
                udp.Client.ReceiveTimeout = 2000;
            }

            public void Start(Stream data)
            {
                new Thread(() => Run(data)) { IsBackground = true }.Start();
            }

            private void Run(Stream data)
            {
                try
                {
                    MemoryStream request = new MemoryStream();
                    request.Write(new byte[] { 0, 2 }, 0, 2);
                    byte[] text = Encoding.ASCII.GetBytes(filename + "\0" + TransferMode + "\0");
                    request.Write(text, 0, text.Length);
                    IPEndPoint peer = Exchange(request.ToArray(), server, 0);
                    byte[] buffer = new byte[BlockSize];
                    long sent = 0;
                    ushort block = 0;
                    int n;
                    do
                    {
                        n = data.Read(buffer, 0, BlockSize);
                        block++;
                        byte[] packet = new byte[4 + n];
                        packet[1] = 3;
                        packet[2] = (byte)(block >> 8);
                        packet[3] = (byte)block;
                        Buffer.BlockCopy(buffer, 0, packet, 4, n);
                        Exchange(packet, peer, block);
                        sent += n;
                        OnProgress?.Invoke(this, new TftpTransferProgress(sent, data.CanSeek ? data.Length : -1));
                    } while (n == BlockSize);
                    OnFinished?.Invoke(this);
                }
                catch (Exception ex) when (ex is SocketException || ex is IOException || ex is InvalidDataException)
                {
                    OnError?.Invoke(this, new TftpTransferError(ex.Message));
                }
                finally
                {
                    udp.Close();
                }
            }

            /// <summary>Sends a packet until its acknowledgement arrives; the sender of the acknowledgement.</summary>
            private IPEndPoint Exchange(byte[] packet, IPEndPoint to, ushort block)
            {
                for (int i = 0; i < Retries; i++)
                {
                    udp.Send(packet, packet.Length, to);
                    try
                    {
                        IPEndPoint from = null;
                        byte[] answer = udp.Receive(ref from);
                        if (answer.Length >= 4 && answer[1] == 5)
                            throw new InvalidDataException("TFTP error " + ((answer[2] << 8) | answer[3]) + ": " + Encoding.ASCII.GetString(answer, 4, answer.Length - 4).TrimEnd('\0'));
                        if (answer.Length >= 4 && answer[1] == 4 && ((answer[2] << 8) | answer[3]) == block)
                            return from;
                    }
                    catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut) { }
                }
                throw new IOException("No TFTP acknowledgement from " + to);
            }

            public void Dispose()
            {
                udp.Close();
            }
        }
    }
}
