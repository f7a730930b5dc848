/*
 * Builds and maintains a device grid bound to listXenax, and lets the user edit some device
 * settings in a tree view. initDataGridView binds the grid to the list and sets up the columns.
 * updateTableSearch adds a row for each search answer. updateTableStatus then colours and locks a
 * row's cells as the device's state changes. A checkbox overlaid on the first column header
 * forwards clicks and the Space key to headerCheckBoxClick. A double-click on a tree node opens
 * label editing for the row selected in the grid. treeView_AfterLabelEdit checks the new value and
 * stores it in that device's answer records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using TransferXENAXData;
using Tftp.Net;
using XENAX_Ethernet_Installer;

namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        /// <summary>
        /// Column setup. AutoGenerateColumns is off, so only the nine columns added here appear,
        /// each filled from the property named in DataPropertyName. The Name values double as the
        /// cell keys that updateTableStatus uses, such as Cells["Status"] and Cells["Namen"].
        /// </summary>
        private void initDataGridView()
        {
            // Rows come from listXenax through this BindingSource, so the grid shows list changes
            // instead of rows being added directly.
            dataGridSource = new BindingSource(listXenax, null);
            dataGridView.AutoGenerateColumns = false;
            dataGridView.AutoSize = true;
            dataGridView.DataSource = dataGridSource;
            SelectBox.DataPropertyName = "Select";
            SelectBox.Name = "Select";
            SelectBox.HeaderText = "";
            SelectBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            SelectBox.Resizable = DataGridViewTriState.False;
            // Kept narrow and fixed so the header checkbox, which setLocationHeaderCheckbox
            // centres in this column's header, stays in place.
            SelectBox.Width = 21;
            TypeBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            TypeBox.DataPropertyName = "Type";
            TypeBox.Name = "Type";
            TypeBox.HeaderText = "Type";
            TypeBox.ReadOnly = true;
            Namen.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Namen.DataPropertyName = "Namen";
            Namen.Name = "Namen";
            Namen.HeaderText = "Name";
            IpAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IpAddress.DataPropertyName = "IpAddress";
            IpAddress.Name = "IpAddress";
            IpAddress.HeaderText = "IP address";
            IpAddress.ReadOnly = true;
            MACAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            MACAddress.DataPropertyName = "MACAddress";
            MACAddress.Name = "MACAddress";
            MACAddress.HeaderText = "MAC address";
            MACAddress.ReadOnly = true;
            NewIPAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NewIPAddress.DataPropertyName = "NewIPAddress";
            NewIPAddress.Name = "NewIPAddress";
            NewIPAddress.HeaderText = "new IP address";
            SubNetMask.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            SubNetMask.DataPropertyName = "SubNetMask";
            SubNetMask.Name = "SubNetMask";
            SubNetMask.HeaderText = "Subnet mask";
            Status.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Status.DataPropertyName = "Status";
            Status.Name = "Status";
            Status.HeaderText = "State";
            Status.ReadOnly = true;
            Progress.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Progress.Resizable = DataGridViewTriState.False;
            Progress.DataPropertyName = "Progress";
            Progress.Name = "Progress";
            Progress.HeaderText = "Progress";
            Progress.ReadOnly = true;
            // The order here sets the column indices, and SelectBox must stay first because
            // setLocationHeaderCheckbox reads the header rectangle of column 0.
            dataGridView.Columns.AddRange(SelectBox, TypeBox, Namen, IpAddress, MACAddress, NewIPAddress, SubNetMask, Status, Progress);
            dataGridView.RowTemplate.Resizable = DataGridViewTriState.False;
        }

        private void updateTableSearch(IPEndPoint ip, XenaxData.commandAnswerF7 cmdAF7)
        {
            XenaxData x;
            if (cmdAF7.fwState.Equals("BO"))
            {
                x = new XenaxData(dataGridView, ip, cmdAF7.macAddress, XenaxData.XenaxState.OnlineBootloader);
                x.NewIPAddress = string.Empty;
            }
            else
            {
                x = new XenaxData(dataGridView, ip, cmdAF7.macAddress, XenaxData.XenaxState.Online);
                // Only indices 0 to 2 are read, which exist for both 4-byte and 16-byte address
                // arrays.
                byte[] addressBytes = ip.Address.GetAddressBytes();
                x.NewIPAddress = addressBytes[0].ToString() + "." + addressBytes[1].ToString() + "." + addressBytes[2].ToString() + ".x";
            }
            x.CmdAnswerF7 = cmdAF7;
            x.Type = cmdAF7.id;
            // The add runs on the grid's UI thread through Invoke, because the list drives the
            // bound grid. Invoke waits until the add is done, so x is in the list before the
            // nameChanged entry below is written.
            dataGridView.Invoke(new MethodInvoker(() =>
            {
                listXenax.Add(x);
            }));
            // The key is the MAC address as uppercase two-digit hex bytes joined by dashes. For
            // example, bytes 0x00, 0x1A, 0xB2 give "00-1A-B2". Assigning through the indexer
            // resets a rediscovered device to false.
            nameChanged[string.Join("-", Array.ConvertAll(cmdAF7.macAddress, (byte b) => b.ToString("X2")))] = false;
        }

        /// <summary>
        /// Shows a device's State in its row. It sets the Status cell colour and tooltip, and for
        /// some states it clears the selection or locks and unlocks the editable cells.
        /// </summary>
        private void updateTableStatus(XenaxData xenaxDataObj)
        {
            // Finds the row by reference to the bound object, scanning every row. If the object is
            // no longer bound to any row, the method returns without changes.
            DataGridViewRow dataGridViewRow = dataGridView.Rows.Cast<DataGridViewRow>().FirstOrDefault((DataGridViewRow rw) => rw.DataBoundItem == xenaxDataObj);
            if (dataGridViewRow == null || dataGridViewRow.DataBoundItem != xenaxDataObj)
            {
                return;
            }
            switch (xenaxDataObj.State)
            {
                // These states leave the row exactly as it was.
                case XenaxData.XenaxState.Offline:
                case XenaxData.XenaxState.Busy:
                case XenaxData.XenaxState.Flashing:
                case XenaxData.XenaxState.ApplBackupReady:
                    break;
                // Besides marking the row red, a general error clears the model's Select flag, so
                // the device drops out of the selection.
                case XenaxData.XenaxState.Error:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Red;
                    dataGridViewRow.Cells["Status"].ToolTipText = "it was not possible to receive all data from the Controller, or write data to it";
                    xenaxDataObj.Select = false;
                    break;
                case XenaxData.XenaxState.ErrorWM:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Red;
                    dataGridViewRow.Cells["Status"].ToolTipText = "WebMotion update failed";
                    break;
                case XenaxData.XenaxState.ErrorFW:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Red;
                    dataGridViewRow.Cells["Status"].ToolTipText = "Firmware update failed";
                    break;
                case XenaxData.XenaxState.ErrorAppl:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Red;
                    dataGridViewRow.Cells["Status"].ToolTipText = "Application download failed";
                    break;
                case XenaxData.XenaxState.Rebooting:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Orange;
                    dataGridViewRow.Cells["Status"].ToolTipText = "Controller will reboot shortly.";
                    break;
                // These states only set a white background. Any tooltip left by an earlier state
                // stays on the cell.
                case XenaxData.XenaxState.Online:
                case XenaxData.XenaxState.OnlineBootloader:
                case XenaxData.XenaxState.FwUpdate:
                case XenaxData.XenaxState.WmUpdate:
                case XenaxData.XenaxState.ApplDownload:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.White;
                    break;
                // An unreachable device is cleared in both the model and the checkbox cell. The
                // whole row is made read-only, so it cannot be ticked again.
                case XenaxData.XenaxState.NotReachable:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Orange;
                    dataGridViewRow.Cells["Status"].ToolTipText = "Controller not reachable\nPossibly you searched in the wrong subnet or\nit is turned off";
                    xenaxDataObj.Select = false;
                    dataGridViewRow.Cells["Select"].Value = false;
                    dataGridViewRow.ReadOnly = true;
                    break;
                case XenaxData.XenaxState.ConfigChange:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Green;
                    dataGridViewRow.Cells["Status"].ToolTipText = "configuration has been changed successfully";
                    break;
                // Each successful finish state turns the row green, empties the proposed address
                // and locks the address, mask and name cells. The three finish cases differ only
                // in their tooltip.
                case XenaxData.XenaxState.WebMotionUpdateFinish:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Green;
                    dataGridViewRow.Cells["Status"].ToolTipText = "WebMotion update completed successfully";
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = true;
                    dataGridViewRow.Cells["NewIPAddress"].Value = string.Empty;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = true;
                    dataGridViewRow.Cells["Namen"].ReadOnly = true;
                    break;
                case XenaxData.XenaxState.FwUpdateFinish:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Green;
                    dataGridViewRow.Cells["Status"].ToolTipText = "Firmware update completed successfully";
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = true;
                    dataGridViewRow.Cells["NewIPAddress"].Value = string.Empty;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = true;
                    dataGridViewRow.Cells["Namen"].ReadOnly = true;
                    break;
                case XenaxData.XenaxState.ApplDownloadFinish:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Green;
                    dataGridViewRow.Cells["Status"].ToolTipText = "Application download completed successfully";
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = true;
                    dataGridViewRow.Cells["NewIPAddress"].Value = string.Empty;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = true;
                    dataGridViewRow.Cells["Namen"].ReadOnly = true;
                    break;
                // The editable cells are locked while a backup runs, and ApplBackupSaved or
                // ApplBackupNSaved unlock them again. Green or orange shows whether the backup was
                // saved.
                case XenaxData.XenaxState.ApplBackup:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.White;
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = true;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = true;
                    dataGridViewRow.Cells["Namen"].ReadOnly = true;
                    break;
                case XenaxData.XenaxState.ApplBackupSaved:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Green;
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = false;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = false;
                    dataGridViewRow.Cells["Namen"].ReadOnly = false;
                    break;
                case XenaxData.XenaxState.ApplBackupNSaved:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Orange;
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = false;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = false;
                    dataGridViewRow.Cells["Namen"].ReadOnly = false;
                    break;
                // Identification marks the row yellow and locks the same cells as a finished
                // update, including clearing the proposed address.
                case XenaxData.XenaxState.Ident:
                    dataGridViewRow.Cells["Status"].Style.BackColor = Color.Yellow;
                    dataGridViewRow.Cells["NewIPAddress"].ReadOnly = true;
                    dataGridViewRow.Cells["NewIPAddress"].Value = string.Empty;
                    dataGridViewRow.Cells["SubNetMask"].ReadOnly = true;
                    dataGridViewRow.Cells["Namen"].ReadOnly = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lets the Space key on the focused header checkbox do the same as a mouse click.
        /// </summary>
        private void headerCheckBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                headerCheckBoxClick((CheckBox)sender);
            }
        }

        private void headerCheckBox_MouseClick(object sender, MouseEventArgs e)
        {
            headerCheckBoxClick((CheckBox)sender);
        }

        /// <summary>
        /// Centres the header checkbox over the header cell of column 0. Row index -1 selects the
        /// header. The +1 shifts it one pixel right and down. For example, with a header at X 0
        /// that is 21 wide and a 15-wide checkbox, X = 0 + (21 - 15) / 2 + 1 = 4.
        /// </summary>
        private void setLocationHeaderCheckbox()
        {
            // Because cutOverflow is true, the rectangle covers only the visible part of the cell,
            // so it is narrower when the column is partly scrolled out of view.
            Rectangle cellDisplayRectangle = dataGridView.GetCellDisplayRectangle(0, -1, cutOverflow: true);
            Point location = new Point();
            location.X = cellDisplayRectangle.Location.X + (cellDisplayRectangle.Width - headerCheckBox.Width) / 2 + 1;
            location.Y = cellDisplayRectangle.Location.Y + (cellDisplayRectangle.Height - headerCheckBox.Height) / 2 + 1;
            headerCheckBox.Location = location;
            // The checkbox is created hidden and first becomes visible here, once it has a
            // position.
            headerCheckBox.Visible = true;
        }

        /// <summary>
        /// Must run before setLocationHeaderCheckbox, which uses headerCheckBox. Adding it to the
        /// grid's Controls makes its Location relative to the grid rather than the form.
        /// </summary>
        private void addHeaderCheckbox()
        {
            headerCheckBox = new CheckBox();
            headerCheckBox.Size = new Size(HEADER_CHECKBOX_SIZE, HEADER_CHECKBOX_SIZE);
            headerCheckBox.BackColor = SystemColors.Control;
            headerCheckBox.Visible = false;
            headerCheckBox.MouseClick += this.headerCheckBox_MouseClick;
            headerCheckBox.KeyUp += this.headerCheckBox_KeyUp;
            dataGridView.Controls.Add(headerCheckBox);
        }

        /// <summary>
        /// Starts editing a tree label only for child nodes, only when the current grid row is not
        /// in bootloader state, and never under the listed read-only parent nodes.
        /// </summary>
        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            XenaxData xenaxData = dataGridView.CurrentRow.DataBoundItem as XenaxData;
            if (treeView.SelectedNode == null || treeView.SelectedNode.Parent == null || xenaxData.CmdAnswerF7.fwState.Equals("BO"))
            {
                return;
            }
            // Child nodes under these parents hold values that cannot be edited here.
            if (treeView.SelectedNode.Parent.Name.Equals("nodeBusModule") || treeView.SelectedNode.Parent.Name.Equals("nodeSubnetmask") || treeView.SelectedNode.Parent.Name.Equals("nodeVersion") || treeView.SelectedNode.Parent.Name.Equals("nodeSMU") || treeView.SelectedNode.Parent.Name.Equals("nodeSignateq") || treeView.SelectedNode.Parent.Name.Equals("nodeControllerState") || treeView.SelectedNode.Parent.Name.Equals("nodeCoProcessor") || treeView.SelectedNode.Parent.Name.Equals("nodeLicense"))
            {
                return;
            }
            // LabelEdit is switched on only for this one edit. treeView_AfterLabelEdit switches it
            // off again on the paths that handle a value.
            treeView.LabelEdit = true;
            e.Node.BeginEdit();

        }

        /// <summary>
        /// Checks and applies an edited tree value. A null Label means the user cancelled or
        /// changed nothing. Otherwise the two answer records are read into locals, changed, and
        /// written back through their properties at the end.
        /// </summary>
        private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null)
            {
                e.CancelEdit = true;
                treeView.LabelEdit = false;
            }
            else
            {
                if (dataGridView.CurrentRow == null)
                {
                    return;
                }
                XenaxData xenaxData = dataGridView.CurrentRow.DataBoundItem as XenaxData;
                XenaxData.commandAnswerF9Xvi48 cmdAF9Xvi48 = xenaxData.CmdAnswerF9Xvi48;
                XenaxData.commandAnswerF9xPort cmdAF9XPort = xenaxData.CmdAnswerF9xPort;
                // An empty label is handled by the else branch below.
                if (e.Label.Length > 0)

                {
                    // The gateway must pass isIP. Its four address bytes go into the XPort record
                    // or the Xvi48 record, chosen by IsXPort.
                    if (e.Node.Parent.Name.Equals("nodeGateway"))
                    {
                        if (!isIP(e.Label))
                        {
                            // A rejected value cancels the edit and marks the node red. It returns
                            // before the write-back, so UseFDCommand is not set.
                            e.Node.EndEdit(cancel: true);
                            e.Node.BackColor = Color.Red;
                            treeView.LabelEdit = false;
                            return;
                        }
                        if (xenaxData.IsXPort)
                        {
                            cmdAF9XPort.gwAddress = IPAddress.Parse(e.Label).GetAddressBytes();
                        } else
                        {
                            cmdAF9Xvi48.gwAddress = IPAddress.Parse(e.Label).GetAddressBytes();
                        }
                        e.Node.BackColor = Color.White;
                    }
                    else if (e.Node.Parent.Name.Equals("nodeSocketPort"))
                    {
                        // The port must parse as a short, from -32768 to 32767. For example,
                        // "60000" fails and the node turns red. A valid value is also copied to
                        // xenaxData.SocketPort.
                        short result = 0;
                        if (short.TryParse(e.Label, out result))
                        {
                            if (xenaxData.IsXPort)
                            {
                                cmdAF9XPort.socketPort = result;
                            } else
                            {
                                cmdAF9Xvi48.socketport = result;
                            }
                            xenaxData.SocketPort = result;
                            e.Node.BackColor = Color.White;
                        }
                        else
                        {
                            e.Node.EndEdit(cancel: true);
                            e.Node.BackColor = Color.Red;
                            treeView.LabelEdit = false;
                            return;
                        }
                    }
                    else if (e.Node.Parent.Name.Equals("nodeSerialBaud"))
                    {
                        // The baud rate is written only to the Xvi48 record, whatever IsXPort
                        // says.
                        int result2 = 0;
                        if (int.TryParse(e.Label, out result2))
                        {
                            cmdAF9Xvi48.serialBaudrate = result2;
                            e.Node.BackColor = Color.White;
                        }
                        else
                        {
                            e.Node.EndEdit(cancel: true);
                            e.Node.BackColor = Color.Red;
                            treeView.LabelEdit = false;
                            return;
                        }
                    }
                    // Both records are written back even though at most one was changed. For a
                    // parent that matches none of the branches above, no field changes, but the
                    // edit is still accepted and UseFDCommand is still set.
                    xenaxData.CmdAnswerF9Xvi48 = cmdAF9Xvi48;
                    xenaxData.CmdAnswerF9xPort = cmdAF9XPort;
                    xenaxData.UseFDCommand = true;
                    // Commits the typed label as the node's new text.
                    e.Node.EndEdit(cancel: false);
                    treeView.LabelEdit = false;
                }
                else
                {
                    // An emptied label keeps the old text, like an edit left without a change.
                    e.CancelEdit = true;
                    treeView.LabelEdit = false;
                }
            }
        }
    }
}
