// STAND-IN: plays one motion controller for the program and its tests (a device, not rebuilt).
// Sides: the TCP command port (ASCII commands ending with the '>' prompt, echoed), the same
// commands on a serial pseudo-terminal, an HTTP side (/application) for the Xvi48 type, the
// binary UDP configuration commands and a TFTP receiver for "WEB1". It keeps what it is sent and
// answers reads from that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ControllerSim
{
    public class SimController
    {
        public string Type;
        public IPAddress Ip;
        public byte[] Mac;
        public string Name;
        public IPAddress Mask = IPAddress.Parse("255.255.255.0");
        public IPAddress Gateway = IPAddress.Parse("0.0.0.0");
        public int SocketPort = 10001;
        public int Baudrate = 115200;
        public int HttpPort = 80;
        public bool InBootloader;
        public string Firmware = "5.06";
        /// <summary>Milliseconds a restart keeps the command port closed.</summary>
        public int RebootMs = 1000;

        public List<string> Application = new List<string>();
        /// <summary>Images by their start command (LBUS, LSMU, LSIG, LCOP) and "FW" for firmware.</summary>
        public Dictionary<string, List<string>> Images = new Dictionary<string, List<string>>();
        public byte[] Web1;
        public int IdentifyCount;
        public int ResetCount;
        public readonly List<string> Log = new List<string>();

        private TcpListener listener;
        private TcpListener httpListener;
        private UdpClient udp;
        private UdpClient tftp;
        private DateTime bootWindowEnd;
        private volatile bool running;
        private readonly object sync = new object();

        public bool IsXPort => Type == "Xvi75V8";

        public SimController(string type, string ip, string mac, string name = null)
        {
            Type = type;
            Ip = IPAddress.Parse(ip);
            Mac = mac.Split('-', ':').Select(b => Convert.ToByte(b, 16)).ToArray();
            Name = name ?? type;
        }

        public void Start()
        {
            running = true;
            StartTcp();
            StartUdp();
            if (Type == "Xvi48V8")
            {
                httpListener = new TcpListener(Ip, HttpPort);
                httpListener.Start();
                Background(() => AcceptLoop(httpListener, ServeHttp));
            }
        }

        public void Stop()
        {
            running = false;
            listener?.Stop();
            httpListener?.Stop();
            udp?.Close();
            tftp?.Close();
        }

        private static void Background(Action action)
        {
            new Thread(() => { try { action(); } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        private void StartTcp()
        {
            TcpListener l = new TcpListener(Ip, SocketPort);
            l.Start();
            listener = l;
            Background(() => AcceptLoop(l, client => Session(client.GetStream(), client.GetStream(), client.Client)));
        }

        private void StartUdp()
        {
            udp = new UdpClient();
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            udp.Client.Bind(new IPEndPoint(Ip, SimHost.UdpConfigPort));
            UdpClient u = udp;
            Background(() => { while (running) { IPEndPoint from = null; byte[] d = u.Receive(ref from); OnUdp(d, from); } });
            tftp = new UdpClient(new IPEndPoint(Ip, 69));
            UdpClient t = tftp;
            Background(() => { while (running) { IPEndPoint from = null; byte[] d = t.Receive(ref from); OnTftp(d, from); } });
        }

        private void AcceptLoop(TcpListener l, Action<TcpClient> serve)
        {
            while (running)
            {
                TcpClient client = l.AcceptTcpClient();
                Background(() => { using (client) serve(client); });
            }
        }

        #region Command port (TCP and serial)
        /// <summary>Reads command lines and answers each: echo, answer, prompt.</summary>
        public void Session(Stream input, Stream stream, Socket socket = null)
        {
            StringBuilder line = new StringBuilder();
            string mode = null;
            int b;
            while ((b = input.ReadByte()) >= 0)
            {
                if (b != '\r' && b != '\n')
                {
                    line.Append((char)b);
                    continue;
                }
                if (line.Length == 0)
                    continue;
                string cmd = line.ToString();
                line.Clear();
                bool reset;
                string answer = Answer(cmd, ref mode, out reset);
                byte[] bytes = Encoding.ASCII.GetBytes(cmd + "\r\n" + answer + (answer.Length > 0 ? "\r\n" : "") + ">");
                if (reset && socket != null)
                    listener.Stop();
                stream.Write(bytes, 0, bytes.Length);
                stream.Flush();
                if (reset && socket != null)
                {
                    Background(() => { Thread.Sleep(RebootMs); if (running) StartTcp(); });
                    return;
                }
            }
        }

        private string Answer(string cmd, ref string mode, out bool reset)
        {
            reset = false;
            lock (sync)
            {
                AddLog(cmd);
                if (InBootloader)
                {
                    if (cmd == "ver")
                        return "BOOTLOADER 1.02";
                    if (cmd == "s")
                    {
                        InBootloader = false;
                        ResetCount++;
                        reset = true;
                        return "";
                    }
                    if (cmd.StartsWith("S"))
                    {
                        Image("FW").Add(cmd);
                        return "";
                    }
                    return "?";
                }
                if (DateTime.Now < bootWindowEnd && cmd == "ver")
                {
                    // a restarted controller caught in its bootloader's window stays there
                    InBootloader = true;
                    Images["FW"] = new List<string>();
                    return "BOOTLOADER 1.02";
                }
                switch (cmd)
                {
                    case "ver": return "SW-Version: XENAX " + Type + " R " + Firmware;
                    case "verb": return Tokens(24, 9, "21", 13, "0x1F", 18, "2.10", 23, "1.0");
                    case "vers": return Tokens(5, 4, "1.30");
                    case "verl": return "Loader Version: 1.02";
                    case "stver": return Tokens(5, 4, "3.01");
                    case "verf": return "CoProcessor Version: 0.07";
                    case "TDOL": return "1000,35,3F00,0,0,00FF,000000000F,0000,0000,0";
                    case "SAPP": return string.Join("\r\n", Application);
                    case "RESO":
                        ResetCount++;
                        reset = true;
                        bootWindowEnd = DateTime.Now.AddMilliseconds(RebootMs + 3000);
                        return "";
                    case "LAPP":
                        Application = new List<string>();
                        mode = cmd;
                        return "";
                    case "LBUS":
                    case "LSMU":
                    case "LSIG":
                    case "LCOP":
                        Images[cmd] = new List<string>();
                        mode = cmd;
                        return "";
                }
                if (mode == "LAPP")
                    Application.Add(cmd);
                else if (mode != null)
                    Image(mode).Add(cmd);
                else
                    return "?";
                return "";
            }
        }

        private void AddLog(string entry)
        {
            lock (Log)
                Log.Add(entry);
        }

        private List<string> Image(string key)
        {
            if (!Images.ContainsKey(key))
                Images[key] = new List<string>();
            return Images[key];
        }

        /// <summary>An answer of count tokens where the given positions hold the given values.</summary>
        private static string Tokens(int count, params object[] values)
        {
            string[] tokens = Enumerable.Repeat("-", count).ToArray();
            for (int i = 0; i < values.Length; i += 2)
                tokens[(int)values[i]] = (string)values[i + 1];
            return string.Join(" ", tokens);
        }
        #endregion

        #region HTTP side
        private void ServeHttp(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            string[] request = reader.ReadLine().Split(' ');
            int length = 0;
            string header;
            while (!string.IsNullOrEmpty(header = reader.ReadLine()))
                if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(header.Substring(15).Trim());
            string body = "";
            if (request[1] != "/application")
            {
                Reply(stream, "404 Not Found", "");
                return;
            }
            if (request[0] == "POST")
            {
                char[] buffer = new char[length];
                int read = 0;
                while (read < length)
                {
                    int n = reader.Read(buffer, read, length - read);
                    if (n <= 0) break;
                    read += n;
                }
                lock (sync)
                    Application = new string(buffer, 0, read).Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
            }
            else
            {
                lock (sync)
                    body = string.Join("\n", Application);
            }
            Reply(stream, "200 OK", body);
        }

        private static void Reply(Stream stream, string status, string body)
        {
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/json\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }
        #endregion

        #region UDP configuration side
        public byte[] AnswerF7()
        {
            byte[] a = Header(64, 0xF7);
            Ascii(InBootloader ? "BO" : "OK", a, 4, 2);
            Ascii(Type, a, 6, 16);
            Buffer.BlockCopy(Mac, 0, a, 22, 6);
            Buffer.BlockCopy(Mask.GetAddressBytes(), 0, a, 28, 4);
            Ascii(Name, a, 32, 32);
            return a;
        }

        private byte[] AnswerF9()
        {
            byte[] a = Header(128, 0xF9);
            Buffer.BlockCopy(Ip.GetAddressBytes(), 0, a, 4, 4);
            a[10] = (byte)HostBits(Mask);
            Buffer.BlockCopy(Gateway.GetAddressBytes(), 0, a, 16, 4);
            if (IsXPort)
            {
                Buffer.BlockCopy(BitConverter.GetBytes((short)SocketPort), 0, a, 24, 2);
            }
            else
            {
                BigEndian(SocketPort, a, 20);
                BigEndian(Baudrate, a, 24);
                Ascii(Name, a, 80, 32);
            }
            return a;
        }

        private byte[] AnswerD2()
        {
            byte[] a = Header(160, 0xD2);
            Ascii(Name, a, 97, 32);
            return a;
        }

        /// <summary>Handles one configuration packet; broadcast ones come through SimHost.</summary>
        public void OnUdp(byte[] d, IPEndPoint from)
        {
            if (d.Length < 4)
                return;
            AddLog("UDP " + d[3].ToString("X2"));
            switch (d[3])
            {
                case 0xF6:
                case 0xF2:
                    Send(AnswerF7(), from);
                    break;
                case 0xF8:
                    Send(AnswerF9(), from);
                    break;
                case 0xE2:
                    Send(AnswerD2(), from);
                    break;
                case 0x80:
                    IdentifyCount++;
                    Send(Header(8, 0x81), from);
                    break;
                case 0xC2:
                    Name = ReadAscii(d, 97, 32);
                    Send(Header(8, 0xB2), from);
                    break;
                case 0xFD:
                case 0xFA:
                    Configure(d, from);
                    break;
                case 0xFC:
                    if (d.Length >= 20 && d[14] == Mac[4] && d[15] == Mac[5] && d[4] == (byte)'I')
                    {
                        byte[] ip = new byte[4];
                        Buffer.BlockCopy(d, 16, ip, 0, 4);
                        Move(new IPAddress(ip));
                    }
                    break;
            }
        }

        private void Configure(byte[] d, IPEndPoint from)
        {
            byte result = 0;
            int hostBits = d[10];
            if (hostBits < 1 || hostBits > 30)
                result |= 0x02;
            int port = IsXPort ? BitConverter.ToUInt16(d, 24) : ReadBigEndian(d, 20);
            if (port <= 0 || port > 65535)
                result |= 0x01;
            int baud = IsXPort ? Baudrate : ReadBigEndian(d, 24);
            if (!new[] { 9600, 19200, 38400, 57600, 115200 }.Contains(baud))
                result |= 0x04;
            byte[] answer = Header(8, 0xFB);
            answer[2] = result;
            Send(answer, from);
            if (result != 0)
                return;
            byte[] ip = new byte[4], gw = new byte[4];
            Buffer.BlockCopy(d, 4, ip, 0, 4);
            Buffer.BlockCopy(d, 16, gw, 0, 4);
            uint mask = hostBits >= 32 ? 0 : uint.MaxValue << hostBits;
            Mask = new IPAddress(BitConverter.GetBytes(mask).Reverse().ToArray());
            Gateway = new IPAddress(gw);
            Baudrate = baud;
            if (!IsXPort)
                Name = ReadAscii(d, 80, 32);
            SocketPort = port;
            Move(new IPAddress(ip));
        }

        /// <summary>Restarts every side on a new address (and the port set before).</summary>
        private void Move(IPAddress ip)
        {
            Background(() =>
            {
                Thread.Sleep(200);
                Stop();
                Ip = ip;
                Start();
            });
        }

        private void Send(byte[] data, IPEndPoint to)
        {
            udp.Send(data, data.Length, to);
        }

        private static byte[] Header(int size, byte cmd)
        {
            byte[] a = new byte[size];
            a[3] = cmd;
            return a;
        }

        private static void Ascii(string text, byte[] a, int offset, int size)
        {
            byte[] b = Encoding.UTF8.GetBytes(text ?? "");
            Buffer.BlockCopy(b, 0, a, offset, Math.Min(size, b.Length));
        }

        private static string ReadAscii(byte[] a, int offset, int size)
        {
            return Encoding.UTF8.GetString(a, offset, Math.Min(size, a.Length - offset)).TrimEnd('\0');
        }

        private static void BigEndian(int value, byte[] a, int offset)
        {
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            Buffer.BlockCopy(b, 0, a, offset, 4);
        }

        private static int ReadBigEndian(byte[] a, int offset)
        {
            return (a[offset] << 24) | (a[offset + 1] << 16) | (a[offset + 2] << 8) | a[offset + 3];
        }

        private static int HostBits(IPAddress mask)
        {
            uint m = BitConverter.ToUInt32(mask.GetAddressBytes().Reverse().ToArray(), 0);
            int bits = 0;
            while (bits < 32 && (m & (1u << bits)) == 0)
                bits++;
            return bits;
        }
        #endregion

        #region TFTP receiver
        private void OnTftp(byte[] d, IPEndPoint from)
        {
            // write request: 0 2 filename 0 mode 0; the data comes on a port of its own
            if (d.Length < 4 || d[1] != 2)
                return;
            string file = Encoding.ASCII.GetString(d, 2, Array.IndexOf(d, (byte)0, 2) - 2);
            Background(() =>
            {
                using (UdpClient data = new UdpClient(new IPEndPoint(Ip, 0)))
                {
                    data.Client.ReceiveTimeout = 5000;
                    MemoryStream received = new MemoryStream();
                    data.Send(new byte[] { 0, 4, 0, 0 }, 4, from);
                    ushort expected = 1;
                    while (true)
                    {
                        IPEndPoint peer = null;
                        byte[] packet = data.Receive(ref peer);
                        if (packet.Length < 4 || packet[1] != 3)
                            return;
                        ushort block = (ushort)((packet[2] << 8) | packet[3]);
                        if (block == expected)
                        {
                            received.Write(packet, 4, packet.Length - 4);
                            expected++;
                        }
                        data.Send(new byte[] { 0, 4, packet[2], packet[3] }, 4, peer);
                        if (packet.Length < 516)
                            break;
                    }
                    lock (sync)
                    {
                        if (file == "WEB1")
                            Web1 = received.ToArray();
                        AddLog("TFTP " + file);
                    }
                }
            });
        }
        #endregion
    }
}
