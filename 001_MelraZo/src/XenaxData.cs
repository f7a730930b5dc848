/*
 * Holds what is known about one controller and shows it as one row of a grid. Bound properties go
 * through Set, which stores the value and raises PropertyChanged through Notify. The nested types
 * hold parsed controller answers: the F7 answer is cut from its bytes at fixed offsets, and
 * SetAnswerF9 reads the F9 answer into one of two layouts chosen by Type. Status and IpAddress are
 * read from State and IpEndpoint and have no fields of their own.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MelraZo
{
    /// <summary>
    /// One controller, one row of the grid. The bound properties notify the grid on its own thread,
    /// so workers may change them.
    /// </summary>
    public class XenaxData : INotifyPropertyChanged
    {
        public enum XenaxState
        {
            Offline, Online, OnlineBootloader, Busy, Error, NotReachable, ConfigChange, Ident, Rebooting,
            Flashing, FwUpdate, FwUpdateFinish, ErrorFW, WmUpdate, WebMotionUpdateFinish, ErrorWM,
            ApplDownload, ApplDownloadFinish, ErrorAppl, ApplBackup, ApplBackupReady, ApplBackupSaved, ApplBackupNSaved
        }

        public struct versionInfos
        {
            public string versionFW;
            public string versionBMSW;
            public string versionBMHW;
            public string versionBMType;
            public string versionBMHWID;
            public string versionSMU;
            public string versionLoader;
            public string versionSignateq;
            public string versionCoProcessor;
        }

        /// <summary>Answer F7 to the query F6/F2: firmware state ("BO" in the bootloader), type and MAC.</summary>
        public class commandAnswerF7
        {
            public byte[] macAddress = new byte[6];
            public string fwState;
            public string id;
            public byte[] subnetMask = new byte[4];
            public string name;

            /// <summary>
            /// Offsets in the answer: state at 4 (2 bytes), id at 6 (16), MAC at 22 (6), mask at 28
            /// (4), name at 32 (32). The BlockCopy calls throw ArgumentException when the answer is
            /// shorter than 32 bytes.
            /// </summary>
            public commandAnswerF7(byte[] answer)
            {
                fwState = Ascii(answer, 4, 2);
                id = Ascii(answer, 6, 16);
                Buffer.BlockCopy(answer, 22, macAddress, 0, 6);
                Buffer.BlockCopy(answer, 28, subnetMask, 0, 4);
                name = Ascii(answer, 32, 32);
            }
        }

        /// <summary>Network settings of an Xvi48 type from its F9 answer.</summary>
        public struct commandAnswerF9Xvi48
        {
            public byte[] gwAddress;
            public int socketport;
            public int serialBaudrate;
        }

        /// <summary>Network settings of an XPort type from its F9 answer.</summary>
        public struct commandAnswerF9xPort
        {
            public byte[] gwAddress;
            public short socketPort;
        }

        /// <summary>The broadcast FC command that sets a new address, addressed by two MAC bytes.</summary>
        public class commandSetIpFC
        {
            public byte[] newIPAddress = new byte[4];
            public byte[] macAddressPart = new byte[2];
            public byte[] sendData = new byte[20];
        }

        public class commandAnswerTDOL
        {
            public string cmdAnswerTDOL;
            public int motPosition;
            public int motTemp;
            public string tpsr;
            public byte[] tpsrByte;
            public string inputs;
            public string outputs;
            public string canOpenControlWord;
            public byte[] canOpenControlWordByte;
            public string canOpenStatusWord;
            public byte[] canOpenStatusWordByte;
            public string Error;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly DataGridView dataGridView;
        private bool select;
        private string type;
        private string namen = string.Empty;
        private string newIPAddress = string.Empty;
        private string subNetMask = string.Empty;
        private XenaxState state;
        private int progress;

        public XenaxData(DataGridView dataGridView, IPEndPoint ipEndpoint, byte[] mac, XenaxState state)
        {
            this.dataGridView = dataGridView;
            IpEndpoint = ipEndpoint;
            // Each MAC byte becomes an upper-case hex pair, joined by dashes; for example, bytes
            // 0x00, 0x1A, 0xFF give "00-1A-FF".
            MACAddress = string.Join("-", Array.ConvertAll(mac, (byte b) => b.ToString("X2")));
            // The field is written directly, so no change event is raised while the row is still
            // being built.
            this.state = state;
        }

        public bool Select { get => select; set => Set(ref select, value); }
        public string Type { get => type; set => Set(ref type, value); }
        public string Namen { get => namen; set => Set(ref namen, value); }
        public string IpAddress => IpEndpoint.Address.ToString();
        public string MACAddress { get; }
        public string NewIPAddress { get => newIPAddress; set => Set(ref newIPAddress, value); }
        public string SubNetMask { get => subNetMask; set => Set(ref subNetMask, value); }
        /// <summary>
        /// Status is derived from state, so a change of State also notifies Status for anything
        /// bound to it.
        /// </summary>
        public XenaxState State { get => state; set { Set(ref state, value); Notify(nameof(Status)); } }
        public string Status => state.ToString();
        public int Progress { get => progress; set => Set(ref progress, value); }

        public IPEndPoint IpEndpoint { get; set; }
        /// <summary>
        /// SetAnswerF9 picks its layout by this value, so Type must be set before the F9 answer is
        /// read.
        /// </summary>
        public bool IsXPort => Type == "Xvi75V8";
        /// <summary>Added by its address with Add Device, not found by a search.</summary>
        public bool SetManual { get; set; }
        public bool UseFDCommand { get; set; }
        public bool UseC2Command { get; set; }
        /// <summary>
        /// Stays 10001 until SetAnswerF9 reads a port from the controller.
        /// </summary>
        public int SocketPort { get; set; } = 10001;
        /// <summary>Read from the controller; a controller never read counts as firmware 0.00.</summary>
        public versionInfos VersionInfos { get; set; } = new versionInfos { versionFW = "0.00" };
        public commandAnswerF7 CmdAnswerF7 { get; set; }
        public byte[] CmdAnswerF9 { get; set; }
        public commandAnswerF9xPort CmdAnswerF9xPort { get; set; }
        public commandAnswerF9Xvi48 CmdAnswerF9Xvi48 { get; set; }
        public byte[] CmdAnswerD2 { get; set; } = new byte[160];
        public commandSetIpFC CmdSetIpFC { get; } = new commandSetIpFC();
        public commandAnswerTDOL CmdAnswerTDOL { get; set; }

        /// <summary>Reads the F9 configuration answer into the settings of the controller's type.</summary>
        public void SetAnswerF9(byte[] answer)
        {
            // Both layouts hold the gateway in the 4 bytes at offset 16.
            CmdAnswerF9 = answer;
            byte[] gw = new byte[4];
            Buffer.BlockCopy(answer, 16, gw, 0, 4);
            if (IsXPort)
            {
                // The port is a 16-bit value at offset 24 in the machine's byte order. The ushort
                // cast keeps ports above 32767 positive: 0xC350 reads as short -15536 and becomes
                // port 50000.
                CmdAnswerF9xPort = new commandAnswerF9xPort { gwAddress = gw, socketPort = BitConverter.ToInt16(answer, 24) };
                SocketPort = (ushort)CmdAnswerF9xPort.socketPort;
            }
            else
            {
                // Port and baud rate are 32-bit big-endian values at 20 and 24; for example, bytes
                // 00 00 27 11 at offset 20 give port 10001.
                CmdAnswerF9Xvi48 = new commandAnswerF9Xvi48 { gwAddress = gw, socketport = BigEndian(answer, 20), serialBaudrate = BigEndian(answer, 24) };
                SocketPort = CmdAnswerF9Xvi48.socketport;
            }
        }

        /// <summary>Pings the address (null: the controller's own) once; true when it answers.</summary>
        public bool TryPing(string address)
        {
            // Any exception from Ping counts as no answer. The wait is 500 ms.
            try
            {
                using (Ping ping = new Ping())
                    return ping.Send(address ?? IpAddress, 500).Status == IPStatus.Success;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string getBusModulType(byte type)
        {
            switch (type)
            {
                case 0x00: return "none";
                case 0x01: return "CANopen";
                case 0x02: return "Profibus";
                case 0x03: return "EtherCAT";
                case 0x04: return "PROFINET";
                case 0x05: return "EtherNet/IP";
                // Unknown codes come back in hex; for example, 0x0A gives "0x0A".
                default: return "0x" + type.ToString("X2");
            }
        }

        private static int BigEndian(byte[] a, int offset)
        {
            // The most significant byte comes first. A first byte of 0x80 or more gives a negative
            // int.
            return (a[offset] << 24) | (a[offset + 1] << 16) | (a[offset + 2] << 8) | a[offset + 3];
        }

        private static string Ascii(byte[] a, int offset, int size)
        {
            // Decodes UTF-8 and drops trailing NUL padding. The length is cut to the bytes left
            // after offset, so an answer that ends inside a field gives a shorter string.
            return System.Text.Encoding.UTF8.GetString(a, offset, Math.Min(size, Math.Max(0, a.Length - offset))).TrimEnd('\0');
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // Notifies even when the value is unchanged. CallerMemberName supplies the property
            // name.
            field = value;
            Notify(name);
        }

        private void Notify(string name)
        {
            if (PropertyChanged == null)
                return;
            // From another thread, the event is posted to the grid's thread without waiting.
            // Before the grid has a handle, or on its own thread, it is raised directly.
            if (dataGridView != null && dataGridView.IsHandleCreated && dataGridView.InvokeRequired)
                dataGridView.BeginInvoke(new MethodInvoker(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name))));
            else
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
