/*
 * Holds the fixed command frames sent to the controllers, the struct carrying one transfer's
 * inputs, and two delegate types for updating the table.
 */
namespace MelraZo
{
    using System.Collections.Generic;
    using System.Threading;
    using XENAX_Ethernet_Installer;

    public partial class MelraZo_App : Form
    {
        /// <summary>
        /// The arrays are static and shared by every instance; readonly fixes only the reference,
        /// so writing into one alters every later send. Pairs such as sendCommandFC and
        /// sendCommandFCnoReboot differ only in the second byte, 0 versus 1.
        /// </summary>
        private static readonly byte[] sendCommand03 = new byte[] { 0, 0, 0, 0x03 };
        private static readonly byte[] sendCommandF2noReboot = new byte[] { 0, 1, 0, 0xf2 };
        private static readonly byte[] sendCommandF6noReboot = new byte[] { 0, 1, 0, 0xf6 };
        private static readonly byte[] sendCommandF8noReboot = new byte[] { 0, 1, 0, 0xf8 };
        private static readonly byte[] sendCommandFC = new byte[] { 0, 0, 0, 0xfc };
        private static readonly byte[] sendCommandFCnoReboot = new byte[] { 0, 1, 0, 0xfc };
        private static readonly byte[] sendCommandFD = new byte[] { 0, 0, 0, 0xfd };
        private static readonly byte[] sendCommandFDnoReboot = new byte[] { 0, 1, 0, 0xfd };
        private static readonly byte[] sendCommandFA = new byte[] { 0, 0, 0, 0xfa };
        private static readonly byte[] sendCommandE2 = new byte[] { 0, 0, 0, 0xe2 };
        private static readonly byte[] sendCommandC2noReboot = new byte[] { 0, 1, 0, 0xc2 };
        private static readonly byte[] sendCommand80noReboot = new byte[] { 0, 1, 0, 0x80 };
        private static readonly byte[] cmdIPSetup = new byte[] { 0x49, 0x50, 0x2d, 0x53, 0x45, 0x54, 0x55, 0x50 };

        /// <summary>
        /// Being a struct, it is copied when passed or assigned, so field changes made by a
        /// receiver stay in its copy; only the objects its reference fields point to are shared.
        /// </summary>
        private struct loadDataStartObj
        {
            public XenaxData row;
            public List<List<string>> fileName;
            /// <summary>
            /// An AutoResetEvent releases one waiting thread per Set and then resets itself.
            /// </summary>
            public AutoResetEvent transFinishEv;
            public XENAX_Ethernet_Installer.UpdateTypes upType;
            public bool lastUpdate;
            public long streamLength;

        }

        delegate void updateTableStatusCallback(XenaxData xenaxData);

        delegate void updateTableSearchCallback(System.Net.IPEndPoint ip, XenaxData.commandAnswerF7 cmdAF7);
    }
}
