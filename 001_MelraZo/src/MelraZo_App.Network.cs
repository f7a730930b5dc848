/*
 * Finds controllers on the local network and manages them from the form's grid. The checked list
 * holds one checked IPv4 address at a time, and each UDP client binds to it: the background search
 * broadcasts the F6 query, while single commands go to one controller and wait for one answer.
 * Each F7 answer becomes a row in listXenax. Details come from an F8/F9 exchange plus a TCP
 * session that reads versions and TDOL state for the tree view. Buttons and context-menu items
 * number new addresses, identify, refresh, remove or reboot rows, with blockRowEnter raised while
 * rows change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using TransferXENAXData;

namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        #region NIC list
        private void OnRefreshNICList(object sender, EventArgs e)
        {
            // Rebuilds the list from scratch, so a refresh drops an earlier check and falls back
            // to the first address found.
            checkListBoxSelectIP.Items.Clear();
            // Interfaces that are Down are skipped. Other states, such as Up or Unknown, still
            // contribute addresses.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus != OperationalStatus.Down))
            {
                foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
                {
                    // Only IPv4 addresses are offered, since the search sends an IPv4 broadcast.
                    // Loopback is left out because no controller answers there.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address.Address))
                        checkListBoxSelectIP.Items.Add(address.Address.ToString());
                }
            }
            // The first address is checked by default, so a search can start without a manual
            // choice. An empty list leaves nothing checked, and selectedNIC then returns null.
            if (checkListBoxSelectIP.Items.Count > 0)
                checkListBoxSelectIP.SetItemChecked(0, true);
        }

        /// <summary>Only one NIC is checked at a time.</summary>
        private void checkListBoxSelectIP_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Unchecking needs no action. The SetItemChecked calls below raise this event again
            // with an unchecked value and leave here, so the loop does not recurse.
            if (e.NewValue != CheckState.Checked)
                return;
            for (int i = 0; i < checkListBoxSelectIP.Items.Count; i++)
                if (i != e.Index && checkListBoxSelectIP.GetItemChecked(i))
                    checkListBoxSelectIP.SetItemChecked(i, false);
        }

        /// <summary>
        /// Called from the UI thread and from the search worker through getUdpClient. The Invoke
        /// branch reads the checked item on the list's own thread when called from the worker.
        /// </summary>
        private IPAddress selectedNIC()
        {
            object item = null;
            if (checkListBoxSelectIP.InvokeRequired)
                checkListBoxSelectIP.Invoke(new MethodInvoker(() => item = checkListBoxSelectIP.CheckedItems.Cast<object>().FirstOrDefault()));
            else
                item = checkListBoxSelectIP.CheckedItems.Cast<object>().FirstOrDefault();
            // The item text is the address string added in OnRefreshNICList, so it parses back to
            // the same IPv4 address.
            return item == null ? null : IPAddress.Parse(item.ToString());
        }

        /// <summary>A UDP client on the checked NIC; null (and said so) when none is checked.</summary>
        private UdpClient getUdpClient(bool broadcast)
        {
            IPAddress nic = selectedNIC();
            if (nic == null)
            {
                GUIHelper.ShowError("Please select a network interface card.");
                return null;
            }
            // Port 0 lets the system pick a free local port on the chosen card, so answers come
            // back to that card only.
            UdpClient udpClient = new UdpClient(new IPEndPoint(nic, 0));
            udpClient.EnableBroadcast = broadcast;
            // With a receive timeout set, Receive throws SocketException instead of blocking
            // forever when nothing arrives. Callers treat that exception as "no answer".
            udpClient.Client.ReceiveTimeout = udpTimeout;
            return udpClient;
        }

        /// <summary>Sends a configuration command to one controller; its answer, or null when none came.</summary>
        private byte[] sendUdp(byte[] command, string ip)
        {
            // A null client is allowed in a using block, and the check below returns before it is
            // used.
            using (UdpClient udpClient = getUdpClient(false))
            {
                if (udpClient == null)
                    return null;
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    udpClient.Send(command, command.Length, new IPEndPoint(IPAddress.Parse(ip), UDP_CONFIG_SOCKET));
                    // Returns the first datagram that arrives on the local port, whichever address
                    // sent it.
                    return udpClient.Receive(ref from);
                }
                catch (SocketException)
                {
                    return null;
                }
            }
        }
        #endregion

        #region Search and add
        private void btn_SearchXENAX_Click(object sender, EventArgs e)
        {
            // Checked here on the UI thread so the error shows before any state is cleared.
            // getUdpClient repeats the check inside the worker.
            if (selectedNIC() == null)
            {
                GUIHelper.ShowError("Please select a network interface card.");
                return;
            }
            // Raised until RunWorkerCompleted so row-enter handling stays quiet while the grid is
            // emptied and refilled from the worker.
            blockRowEnter = true;
            listXenax.Clear();
            nameChanged.Clear();
            treeView.Nodes.Clear();
            searchFinish = false;
            setIPFinish = false;
            deactivateViewElement();
            progressBar.Style = ProgressBarStyle.Marquee;
            backgroundWorkerSearch.RunWorkerAsync();
        }

        private void backgroundWorkerSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            UdpClient udpClient = getUdpClient(true);
            if (udpClient == null)
                return;
            updateTableSearchCallback addRow = updateTableSearch;
            HashSet<string> found = new HashSet<string>();
            using (udpClient)
            {
                // One broadcast query; every controller that hears it answers to this client's
                // port.
                udpClient.Send(sendCommandF6noReboot, sendCommandF6noReboot.Length, new IPEndPoint(IPAddress.Broadcast, UDP_CONFIG_SOCKET));
                DateTime end = DateTime.Now.AddMilliseconds(searchTimeout);
                while (DateTime.Now < end)
                {
                    // The timeout shrinks to the time left before the deadline. For example, with
                    // searchTimeout 2000 and 1500 ms gone, the next Receive waits at most 500 ms.
                    // The floor of 1 matters because a ReceiveTimeout of 0 means wait forever.
                    udpClient.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.Now).TotalMilliseconds);
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer;
                    try
                    {
                        answer = udpClient.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        // A timeout means no more answers came before the deadline, so the search
                        // ends.
                        break;
                    }
                    // HashSet.Add returns false for an address already seen, so a controller that
                    // answers twice still gets one row. Short or foreign datagrams are ignored.
                    if (!isAnswerF7(answer) || !found.Add(from.Address.ToString()))
                        continue;
                    addRowFromF7(addRow, from, answer);
                }
            }
        }

        /// <summary>Whether a UDP answer is a whole F7 answer to the query.</summary>
        private static bool isAnswerF7(byte[] answer)
        {
            // Byte 3 carries the answer code. Checking the 64-byte length first keeps the index
            // and the F7 parser within the buffer.
            return answer != null && answer.Length >= 64 && answer[3] == 0xF7;
        }

        /// <summary>Adds the controller of an F7 answer with the name and mask it reports.</summary>
        private XenaxData addRowFromF7(updateTableSearchCallback addRow, IPEndPoint from, byte[] answer)
        {
            XenaxData.commandAnswerF7 cmdAF7 = new XenaxData.commandAnswerF7(answer);
            addRow(from, cmdAF7);
            // Finds the row the callback just appended by matching the answer object built above.
            // Last throws if the callback added no row holding it.
            XenaxData row = listXenax.Last(r => r.CmdAnswerF7 == cmdAF7);
            row.Namen = cmdAF7.name;
            row.SubNetMask = new IPAddress(cmdAF7.subnetMask).ToString();
            // Invoke runs the status update on the grid's thread when called from the search
            // worker. On the UI thread, as from btn_AddDevice, it runs directly.
            dataGridView.Invoke(new updateTableStatusCallback(updateTableStatus), row);
            return row;
        }

        private void backgroundWorkerSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread once DoWork returns, including after an early return when no
            // card was checked.
            searchFinish = true;
            blockRowEnter = false;
            progressBar.Style = ProgressBarStyle.Continuous;
            activateViewElement();
        }

        private void btn_AddDevice_Click(object sender, EventArgs e)
        {
            string ip = promptIP();
            if (ip == null)
                return;
            if (!isIP(ip))
            {
                GUIHelper.ShowError("\"" + ip + "\" is not a valid IP address.");
                return;
            }
            // The same F6 query as the search, sent to one address instead of broadcast.
            byte[] answer = sendUdp(sendCommandF6noReboot, ip);
            if (!isAnswerF7(answer))
            {
                GUIHelper.ShowError("No controller answered at " + ip + ".");
                return;
            }
            XenaxData row = addRowFromF7(updateTableSearch, new IPEndPoint(IPAddress.Parse(ip), UDP_CONFIG_SOCKET), answer);
            // Marks the row as entered by hand rather than found by the broadcast.
            row.SetManual = true;
            // Setting searchFinish makes the grid behave as after a search, even if no search ran.
            searchFinish = true;
        }

        /// <summary>Asks for an IP address; null when cancelled.</summary>
        private string promptIP()
        {
            using (Form prompt = new Form { Text = "Add Device", ClientSize = new Size(260, 70), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TextBox text = new TextBox { Name = "textBoxIP", Location = new Point(10, 10), Width = 240 };
                // A button with DialogResult OK closes the dialog itself. AcceptButton lets Enter
                // do the same, while closing the window yields Cancel and so null.
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(175, 38) };
                prompt.Controls.AddRange(new Control[] { text, ok });
                prompt.AcceptButton = ok;
                return prompt.ShowDialog(this) == DialogResult.OK ? text.Text.Trim() : null;
            }
        }

        private static bool isIP(string text)
        {
            IPAddress address;
            return text != null && text.Split('.').Length == 4 && IPAddress.TryParse(text, out address);
        }

        /// <summary>The number of host bits of a subnet mask, e.g. 8 for 255.255.255.0.</summary>
        private static int getHostBits(string mask)
        {
            byte[] b = IPAddress.Parse(mask).GetAddressBytes();
            uint m = (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            int bits = 0;
            while (bits < 32 && (m & (1u << bits)) == 0)
                bits++;
            return bits;
        }

        private void activateViewElement()
        {
            // The same four group boxes and the menu button are toggled in deactivateViewElement.
            // Both lists must change together.
            foreach (Control c in new Control[] { groupBoxSearchIdent, groupBoxConfig, groupBoxUpdate, groupBoxSelectNIC })
                c.Enabled = true;
            hamburgerButtonMainMenu.Enabled = true;
        }

        private void deactivateViewElement()
        {
            foreach (Control c in new Control[] { groupBoxSearchIdent, groupBoxConfig, groupBoxUpdate, groupBoxSelectNIC })
                c.Enabled = false;
            hamburgerButtonMainMenu.Enabled = false;
        }
        #endregion

        #region Details
        /// <summary>Reads configuration, versions and state of a controller; true when that failed.</summary>
        private bool getTCPInfoFromXENAX(XenaxData row)
        {
            // Runs synchronously on the UI thread, so the wait cursor covers the UDP and TCP round
            // trips. The finally block restores it on every path.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                byte[] answer = sendUdp(sendCommandF8noReboot, row.IpAddress);
                // An F9 answer must be at least 128 bytes with code F9 at byte 3. Anything else
                // counts as failure before the row is touched.
                if (answer == null || answer.Length < 128 || answer[3] != 0xF9)
                    return true;
                row.SetAnswerF9(answer);
                if (row.IsXPort)
                {
                    // Only X-port controllers get the extra E2 query. A missing or short D2 answer
                    // is not a failure and leaves CmdAnswerD2 as it was.
                    answer = sendUdp(sendCommandE2, row.IpAddress);
                    if (answer != null && answer.Length >= 160 && answer[3] == 0xD2)
                        row.CmdAnswerD2 = answer;
                }
                using (TcpClient tcp = new TcpClient())
                {
                    // Wait returns false when the connect does not finish within tcpTimeout. A
                    // refused connect makes Wait throw AggregateException, which the filter below
                    // catches.
                    if (!tcp.ConnectAsync(row.IpEndpoint.Address, row.SocketPort).Wait(tcpTimeout))
                        return true;
                    NetworkStream stream = tcp.GetStream();
                    // A read that outlasts tcpTimeout throws IOException inside sendCmd, which
                    // also ends up in the catch block.
                    stream.ReadTimeout = tcpTimeout;
                    // The old VersionInfos is passed in, and the result replaces it. Version
                    // reading must come before TDOL on the same stream, since each command reads
                    // up to its own prompt.
                    row.VersionInfos = getVersionInfos(stream, row.VersionInfos);
                    row.CmdAnswerTDOL = processDataTDOL(sendCmd("TDOL", stream, false));
                }
                return false;
            }
            catch (Exception ex) when (ex is SocketException || ex is System.IO.IOException || ex is AggregateException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                richTextBoxErrorDetail.AppendText(">Error: " + ex.Message + " from IP: " + row.IpAddress + "\r\n");
                return true;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>Sends a command and hands back the controller's answer up to its '>' prompt, without the echo unless asked.</summary>
        private string sendCmd(string cmd, NetworkStream stream, bool keepEcho)
        {
            // The command is terminated with a carriage return and sent as ASCII.
            byte[] bytes = Encoding.ASCII.GetBytes(cmd + "\r");
            stream.Write(bytes, 0, bytes.Length);
            StringBuilder answer = new StringBuilder();
            int b;
            // Reads one byte at a time up to the '>' prompt, which is dropped. End of stream (-1)
            // ends the loop with whatever arrived.
            while ((b = stream.ReadByte()) >= 0 && b != '>')
                answer.Append((char)b);
            string text = answer.ToString();
            // The controller echoes the command first. For example, "TDOL\r\n12,34" becomes
            // "12,34" once the echo and line breaks are cut.
            if (!keepEcho && text.StartsWith(cmd))
                text = text.Substring(cmd.Length).TrimStart('\r', '\n');
            return text;
        }

        private void fillTreeView(XenaxData row, bool success)
        {
            treeView.Nodes.Clear();
            if (!success)
            {
                treeView.Nodes.Add("nodeError", "Controller data not available");
                return;
            }
            // A controller in bootloader shows only this node, because its version and state
            // fields are not filled.
            if (row.State == XenaxData.XenaxState.OnlineBootloader)
            {
                treeView.Nodes.Add("nodeControllerState", "Controller in bootloader");
                return;
            }
            XenaxData.versionInfos v = row.VersionInfos;
            addNode("nodeVersion", "Version", "Firmware: " + v.versionFW, "Loader: " + v.versionLoader);
            addNode("nodeBusModule", "Bus module", "Type: " + v.versionBMType, "SW: " + v.versionBMSW, "HW: " + v.versionBMHW, "HW ID: " + v.versionBMHWID);
            // The optional version parts appear only when the controller reported them.
            if (v.versionSMU != null)
                addNode("nodeSMU", "SMU", v.versionSMU);
            if (v.versionSignateq != null)
                addNode("nodeSignateq", "Signateq", v.versionSignateq);
            if (v.versionCoProcessor != null)
                addNode("nodeCoProcessor", "Co-processor", v.versionCoProcessor);
            if (row.CmdAnswerTDOL != null)
                addNode("nodeControllerState", "Controller state", "Position: " + row.CmdAnswerTDOL.motPosition, "Temperature: " + row.CmdAnswerTDOL.motTemp, "Error: " + row.CmdAnswerTDOL.Error);
            addNode("nodeSubnetmask", "Subnet mask", row.SubNetMask);
            if (row.IsXPort)
            {
                addNode("nodeGateway", "Gateway", new IPAddress(row.CmdAnswerF9xPort.gwAddress).ToString());
                // The ushort cast keeps the shown port within 0 to 65535.
                addNode("nodeSocketPort", "Socket port", ((ushort)row.CmdAnswerF9xPort.socketPort).ToString());
            }
            else
            {
                addNode("nodeGateway", "Gateway", new IPAddress(row.CmdAnswerF9Xvi48.gwAddress).ToString());
                addNode("nodeSocketPort", "Socket port", row.CmdAnswerF9Xvi48.socketport.ToString());
                addNode("nodeSerialBaud", "Serial baud rate", row.CmdAnswerF9Xvi48.serialBaudrate.ToString());
            }
            treeView.ExpandAll();
        }

        private void addNode(string name, string text, params string[] children)
        {
            TreeNode node = treeView.Nodes.Add(name, text);
            foreach (string child in children)
                node.Nodes.Add(child);
        }
        #endregion

        #region Configuration, increment, identify
        private void btn_SetNewIP_Click(object sender, EventArgs e)
        {
            // Selected online rows whose F9 data was never read are read first, synchronously.
            // Their failure flags are not checked before the worker starts.
            foreach (XenaxData row in listXenax.Where(r => r.Select && r.State == XenaxData.XenaxState.Online && r.CmdAnswerF9 == null))
                getTCPInfoFromXENAX(row);
            deactivateViewElement();
            this.Cursor = Cursors.WaitCursor;
            progressBar.Style = ProgressBarStyle.Marquee;
            backgroundWorkerSetIP.RunWorkerAsync();
        }

        /// <summary>The selected rows get addresses counted up from the one in the text box.</summary>
        private void btn_IncrementIP_Click(object sender, EventArgs e)
        {
            if (!isIP(textBox_IncIP.Text))
            {
                GUIHelper.ShowError("\"" + textBox_IncIP.Text + "\" is not a valid IP address.");
                return;
            }
            byte[] b = IPAddress.Parse(textBox_IncIP.Text).GetAddressBytes();
            uint next = (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            // Walks the grid's rows in display order, so the numbering follows the current sort
            // rather than listXenax order.
            foreach (DataGridViewRow gridRow in dataGridView.Rows)
            {
                XenaxData row = (XenaxData)gridRow.DataBoundItem;
                if (!row.Select)
                    continue;
                row.NewIPAddress = new IPAddress(new[] { (byte)(next >> 24), (byte)(next >> 16), (byte)(next >> 8), (byte)next }).ToString();
                // The white background clears any colour the cell had from earlier marking.
                gridRow.Cells["NewIPAddress"].Style.BackColor = Color.White;
                next++;
            }
            dataGridView.Refresh();
        }

        private void btn_Ident_Click(object sender, EventArgs e)
        {
            if (dataGridView.CurrentRow == null)
                return;
            XenaxData row = (XenaxData)dataGridView.CurrentRow.DataBoundItem;
            byte[] answer = sendUdp(sendCommand80noReboot, row.IpAddress);
            // Byte 3 must carry answer code 81 to the 80 identify command.
            if (answer == null || answer[3] != 0x81)
            {
                richTextBoxErrorDetail.AppendText(">Error: no answer to identify from IP: " + row.IpAddress + "\r\n");
                return;
            }
            row.State = XenaxData.XenaxState.Ident;
            updateTableStatus(row);
        }

        private void headerCheckBoxClick(CheckBox checkBox)
        {
            // Committing the edit first keeps a half-edited checkbox cell from overwriting the
            // value set below.
            dataGridView.EndEdit();
            foreach (DataGridViewRow gridRow in dataGridView.Rows)
            {
                // Read-only rows keep their selection.
                if (gridRow.ReadOnly)
                    continue;
                ((XenaxData)gridRow.DataBoundItem).Select = checkBox.Checked;
            }
            dataGridView.Refresh();
        }
        #endregion

        #region Grid context menu
        private void thisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no row under the mouse the action runs on an empty list, so only the refresh
            // and sort below happen.
            runOnRows(sender, rowUnderMouse == null ? new List<XenaxData>() : new List<XenaxData> { rowUnderMouse });
        }

        private void highlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Several highlighted cells in one row collapse to one row through Distinct.
            runOnRows(sender, dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(c => (XenaxData)dataGridView.Rows[c.RowIndex].DataBoundItem).Distinct().ToList());
        }

        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A copy of the list, so Remove can take rows out of listXenax while this list is
            // walked.
            runOnRows(sender, listXenax.ToList());
        }

        /// <summary>The parent item's caption picks the action, as in the other menu handlers.</summary>
        private void runOnRows(object sender, List<XenaxData> rows)
        {
            // The previous value is restored at the end, so a caller that already raised
            // blockRowEnter keeps it raised.
            bool oldBlockRow = blockRowEnter;
            blockRowEnter = true;
            // The clicked item is a sub-item, and its parent's caption picks the action. A caption
            // not listed does nothing.
            switch (((ToolStripMenuItem)sender).OwnerItem.Text)
            {
                case "Refresh":
                    Refresh(rows);
                    break;
                case "Remove":
                    Remove(rows);
                    break;
                case "Reboot":
                    Reboot(rows);
                    break;
                case "Select":
                    Select(rows);
                    break;
            }
            dataGridView.Refresh();
            // Sorting by the IpAddress column runs only while rows remain.
            if (listXenax.Count > 0)
                dataGridView.Sort(this.IpAddress, ListSortDirection.Ascending);
            blockRowEnter = oldBlockRow;
        }

        /// <summary>Asks each controller again; one that does not answer is marked not reachable.</summary>
        private void Refresh(List<XenaxData> rows)
        {
            foreach (XenaxData row in rows)
            {
                byte[] answer = sendUdp(sendCommandF6noReboot, row.IpAddress);
                if (isAnswerF7(answer))
                {
                    XenaxData.commandAnswerF7 cmdAF7 = new XenaxData.commandAnswerF7(answer);
                    row.CmdAnswerF7 = cmdAF7;
                    row.Namen = cmdAF7.name;
                    // A firmware state of "BO" marks the controller as in its bootloader. Any
                    // other state counts as online.
                    row.State = cmdAF7.fwState.Equals("BO") ? XenaxData.XenaxState.OnlineBootloader : XenaxData.XenaxState.Online;
                }
                else
                {
                    row.State = XenaxData.XenaxState.NotReachable;
                }
                updateTableStatus(row);
            }
        }

        private void Remove(List<XenaxData> rows)
        {
            // No cell may stay open for editing while rows go: the grid would write its text to
            // the row that moves into its place.
            dataGridView.CurrentCell = null;
            foreach (XenaxData row in rows)
                listXenax.Remove(row);
        }

        private void Select(List<XenaxData> rows)
        {
            foreach (XenaxData row in rows)
                row.Select = true;
        }

        /// <summary>Restarts each controller through the library; the row shows Rebooting, then its state.</summary>
        private void Reboot(List<XenaxData> rows)
        {
            foreach (XenaxData row in rows)
            {
                // The library reaches the controller at its TCP socket port, not the UDP
                // configuration port.
                ITransfer transfer = TransferFactory.ResetController(new IPEndPoint(row.IpEndpoint.Address, row.SocketPort));
                // Tells the library whether the controller is already in bootloader when the reset
                // starts.
                transfer.AlreadyInBootloader = row.State == XenaxData.XenaxState.OnlineBootloader;
                // UserContext carries the row into the callbacks, which then work without closing
                // over the loop variable.
                transfer.UserContext = row;
                // BeginInvoke moves the follow-up refresh onto the UI thread, whichever thread
                // raises OnFinished.
                transfer.OnFinished += t => this.BeginInvoke(new MethodInvoker(() => Refresh(new List<XenaxData> { (XenaxData)t.UserContext })));
                transfer.OnError += (t, error) => showUpdateError((XenaxData)t.UserContext, "Reboot: " + error, XenaxData.XenaxState.Error);
                // The row shows Rebooting before the transfer starts, and the refresh or error
                // handler replaces that state later.
                row.State = XenaxData.XenaxState.Rebooting;
                updateTableStatus(row);
                transfer.Start(null);
            }
        }
        #endregion
    }
}
