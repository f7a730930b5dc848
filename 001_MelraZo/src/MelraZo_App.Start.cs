using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using XENAX_Ethernet_Installer;
using Settings = XENAX_Ethernet_Installer.Properties.Settings;

namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        /// <summary>UDP port of the controllers' configuration commands.</summary>
        private const int UDP_CONFIG_SOCKET = 30718;
        /// <summary>Size of the grid's header check box.</summary>
        private const int HEADER_CHECKBOX_SIZE = 15;

        private SortableBindingList<XenaxData> listXenax = new SortableBindingList<XenaxData>();
        private BindingSource dataGridSource;
        private CheckBox headerCheckBox;
        /// <summary>Whether the name of a controller (by its MAC string) was edited.</summary>
        private Dictionary<string, bool> nameChanged = new Dictionary<string, bool>();
        private XenaxData rowUnderMouse;
        private bool blockRowEnter;
        private bool searchFinish;
        private bool setIPFinish;
        private int searchTimeout;
        private int udpTimeout;
        private int tcpTimeout;

        public MelraZo_App()
        {
            InitializeComponent();
            initDataGridView();
            addHeaderCheckbox();
        }

        private void XENAX_Ethernet_Installer_Load(object sender, EventArgs e)
        {
            InstallerPersistentSettings.Load();
            setTimeouts();
            OnRefreshNICList(sender, e);
            setLocationHeaderCheckbox();
        }

        private void XENAX_Ethernet_Installer_FormClosing(object sender, FormClosingEventArgs e)
        {
            InstallerPersistentSettings.Save();
        }

        /// <summary>Takes the timeouts from the settings; Configure... calls it after a change.</summary>
        private void setTimeouts()
        {
            searchTimeout = Settings.Default.SearchTimeout;
            udpTimeout = Settings.Default.UdpTimeout;
            tcpTimeout = Settings.Default.TcpTimeout;
        }
    }
}
