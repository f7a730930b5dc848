/*
 * Exercises the main window's network functions against simulated controllers on the test subnet.
 * These are search and its results, adding a device by address, the details tree and its edits,
 * address checks and increments in the grid, writing new configurations, identify, the row context
 * menu and opening a controller's page. Each test makes its own Controllers and AppHost and drives
 * the window through AppHost's Click, Ui, Call and Field. Because results arrive after a posted
 * click has returned, row states and flags are polled with AppHost.WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ControllerSim;
using Xunit;

namespace MelraZo.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void SearchListsEachControllerWithTypeMacAndState()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                // Adds one normal controller and one started in bootloader mode; the second must
                // show as OnlineBootloader.
                SimController xport = sims.Add("Xvi75V8");
                SimController boot = sims.Add("Xvi75V8S", boot: true);
                app.Search(2);
                XenaxData row = app.Row(xport.Ip.ToString());
                Assert.Equal("Xvi75V8", row.Type);
                // The MAC is expected as upper-case two-digit hex bytes joined by dashes, so bytes
                // 00 50 C2 00 10 15 give "00-50-C2-00-10-15".
                Assert.Equal(string.Join("-", xport.Mac.Select(b => b.ToString("X2"))), row.MACAddress);
                Assert.Equal(XenaxData.XenaxState.Online, row.State);
                // A found row's new address starts as the subnet's first three parts followed by
                // "x", with a /24 mask.
                Assert.Equal("10.10.0.x", row.NewIPAddress);
                Assert.Equal("255.255.255.0", row.SubNetMask);
                Assert.Equal(XenaxData.XenaxState.OnlineBootloader, app.Row(boot.Ip.ToString()).State);
            }
        }

        [Fact]
        public void SearchWithoutCheckedNicSaysSo()
        {
            using (AppHost app = new AppHost())
            {
                // With the first network interface in the list unticked, searching must show an
                // Error window and add no row.
                app.Ui(() => app.Field<CheckedListBox>("checkListBoxSelectIP").SetItemChecked(0, false));
                app.Click("btn_SearchXENAX");
                Form error = app.WaitForForm("Error");
                app.Ui(() => error.Close());
                Assert.Equal(0, app.Ui(() => app.Grid.Rows.Count));
            }
        }

        /// <summary>
        /// An octet of 300 is refused with an Error window. The simulator's real address then adds
        /// a row marked SetManual, and no other row.
        /// </summary>
        [Fact]
        public void AddDeviceAddsControllerByAddressAndRefusesBadOne()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi48V8");
                AddDevice(app, "10.10.0.300");
                Form error = app.WaitForForm("Error");
                app.Ui(() => error.Close());
                AddDevice(app, sim.Ip.ToString());
                AppHost.WaitFor(() => app.Row(sim.Ip.ToString()) != null, "row added");
                Assert.True(app.Row(sim.Ip.ToString()).SetManual);
                Assert.Equal(1, app.Ui(() => app.Grid.Rows.Count));
            }
        }

        /// <summary>
        /// Fills the Add Device prompt and copies the accept button's DialogResult onto the form.
        /// Setting DialogResult ends a modal form just as pressing that button would.
        /// </summary>
        private static void AddDevice(AppHost app, string ip)
        {
            app.Click("btn_AddDevice");
            Form prompt = app.WaitForForm("Add Device");
            app.Ui(() =>
            {
                prompt.Controls["textBoxIP"].Text = ip;
                prompt.DialogResult = ((Button)prompt.AcceptButton).DialogResult;
            });
        }

        [Fact]
        public void SelectedRowShowsDetailsAndTreeEditsAreChecked()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi48V8");
                app.Search(1);
                app.Enter(sim.Ip.ToString());
                TreeView tree = app.Field<TreeView>("treeView");
                // The tree fills after the row becomes current, so the test waits for its gateway
                // node before reading any detail.
                AppHost.WaitFor(() => app.Ui(() => tree.Nodes.ContainsKey("nodeGateway")), "tree filled");
                Assert.Equal("Firmware: 5.06", app.Ui(() => tree.Nodes["nodeVersion"].Nodes[0].Text));
                Assert.Equal("115200", app.Ui(() => tree.Nodes["nodeSerialBaud"].Nodes[0].Text));

                // The gateway node's first child holds the editable address.
                TreeNode gateway = app.Ui(() => tree.Nodes["nodeGateway"].Nodes[0]);
                // An octet of 999 is invalid and turns the node red. A valid gateway turns it
                // white again, lands in the row's CmdAnswerF9Xvi48 as four bytes and sets
                // UseFDCommand.
                EditNode(app, tree, gateway, "10.10.0.999");
                Assert.Equal(Color.Red, app.Ui(() => gateway.BackColor));
                EditNode(app, tree, gateway, "10.10.0.254");
                Assert.Equal(Color.White, app.Ui(() => gateway.BackColor));
                XenaxData row = app.Row(sim.Ip.ToString());
                Assert.Equal(new byte[] { 10, 10, 0, 254 }, row.CmdAnswerF9Xvi48.gwAddress);
                Assert.True(row.UseFDCommand);
            }
        }

        /// <summary>A double-click on a tree node, a new label typed, Enter.</summary>
        private static void EditNode(AppHost app, TreeView tree, TreeNode node, string label)
        {
            // The double-click handler is called directly to open label editing. The typed text
            // goes into the tree's TextBox child, and EndEdit(false) commits it as Enter would.
            app.Ui(() =>
            {
                tree.SelectedNode = node;
                app.Call("treeView_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                tree.Controls.OfType<TextBox>().First().Text = label;
                node.EndEdit(false);
            });
        }

        [Fact]
        public void GridMarksBadAddressAndIncrementNumbersSelectedRows()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController a = sims.Add("Xvi48V8"), b = sims.Add("Xvi75V8S"), c = sims.Add("Xvi75V8");
                app.Search(3);
                // Row order is not fixed, so row a's index is looked up by its address.
                int rowA = app.Ui(() => app.Grid.Rows.Cast<DataGridViewRow>().First(r => ((XenaxData)r.DataBoundItem).IpAddress == a.Ip.ToString()).Index);
                app.Ui(() =>
                {
                    // Typing into the NewIPAddress editor and then moving the current cell ends
                    // the edit, which runs the check. An octet of 1234 is too large, so the cell
                    // turns red and the row stays unselected.
                    app.Grid.CurrentCell = app.Grid.Rows[rowA].Cells["NewIPAddress"];
                    app.Grid.BeginEdit(false);
                    app.Grid.EditingControl.Text = "10.10.0.1234";
                    app.Grid.CurrentCell = app.Grid.Rows[rowA].Cells["Type"];
                });
                Assert.Equal(Color.Red, app.Ui(() => app.Grid.Rows[rowA].Cells["NewIPAddress"].Style.BackColor));
                Assert.False(app.Row(a.Ip.ToString()).Select);

                app.Row(a.Ip.ToString()).Select = true;
                app.Row(c.Ip.ToString()).Select = true;
                app.Ui(() => app.Field<TextBox>("textBox_IncIP").Text = "10.10.0.100");
                app.Click("btn_IncrementIP");
                AppHost.WaitFor(() => app.Row(c.Ip.ToString()).NewIPAddress == "10.10.0.101", "incremented");
                Assert.Equal("10.10.0.100", app.Row(a.Ip.ToString()).NewIPAddress);
                Assert.Equal("10.10.0.x", app.Row(b.Ip.ToString()).NewIPAddress);
            }
        }

        [Fact]
        public void HeaderCheckBoxTicksAllRows()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                sims.Add("Xvi48V8");
                sims.Add("Xvi75V8");
                app.Search(2);
                CheckBox header = app.Field<CheckBox>("headerCheckBox");
                // Setting Checked does not run the handler here, so headerCheckBoxClick is called
                // afterwards to tick every row.
                app.Ui(() => header.Checked = true);
                app.Call("headerCheckBoxClick", header);
                Assert.All(app.Ui(() => app.Grid.Rows.Cast<DataGridViewRow>().Select(r => (XenaxData)r.DataBoundItem).ToList()), r => Assert.True(r.Select));
            }
        }

        [Fact]
        public void WriteConfigMovesControllersAndReportsUnreachable()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController a = sims.Add("Xvi48V8"), b = sims.Add("Xvi75V8"), gone = sims.Add("Xvi75V8S");
                string ipA = a.Ip.ToString(), ipB = b.Ip.ToString();
                app.Search(3);
                app.Row(ipA).NewIPAddress = "10.10.0.201";
                app.Row(ipA).Select = true;
                app.Row(ipB).NewIPAddress = "10.10.0.202";
                app.Row(ipB).Select = true;
                // The third controller also gets a new address and is selected with UseFDCommand
                // set. Its TCP info is read while it can still be reached, and only then is it
                // removed, so writing to it fails.
                XenaxData lost = app.Row(gone.Ip.ToString());
                lost.NewIPAddress = "10.10.0.203";
                lost.Select = true;
                lost.UseFDCommand = true;
                app.Ui(() => app.Call("getTCPInfoFromXENAX", lost));
                sims.Host.Remove(gone);
                app.Click("btn_SetNewIP");
                // The failure shows an Error window, which must be closed before the write can
                // finish.
                Form error = app.WaitForForm("Error", 60000);
                error.Invoke(new MethodInvoker(() => error.Close()));
                // setIPFinish marks the end of the whole write, including the failed row.
                AppHost.WaitFor(() => app.Field<bool>("setIPFinish"), "config written", 60000);
                Assert.Equal(XenaxData.XenaxState.ConfigChange, app.Row(ipA).State);
                Assert.Equal(XenaxData.XenaxState.ConfigChange, app.Row(ipB).State);
                // The simulators themselves now answer on the new addresses.
                Assert.Equal("10.10.0.201", a.Ip.ToString());
                Assert.Equal("10.10.0.202", b.Ip.ToString());
                Assert.Equal(XenaxData.XenaxState.Error, lost.State);

                // A second search must find both moved controllers at their new addresses.
                app.Search(2);
                Assert.NotNull(app.Row("10.10.0.201"));
                Assert.NotNull(app.Row("10.10.0.202"));
            }
        }

        [Fact]
        public void IdentifyTurnsRowYellow()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi75V8");
                app.Search(1);
                app.Enter(sim.Ip.ToString());
                app.Click("btn_Ident");
                // The simulator must count exactly one identify request before the row turns to
                // Ident with a yellow status cell.
                AppHost.WaitFor(() => sim.IdentifyCount == 1, "controller asked to identify");
                AppHost.WaitFor(() => app.Row(sim.Ip.ToString()).State == XenaxData.XenaxState.Ident, "row in Ident");
                Assert.Equal(Color.Yellow, app.Ui(() => app.Grid.Rows[0].Cells["Status"].Style.BackColor));
            }
        }

        [Fact]
        public void ContextMenuActsOnTheRowsItNames()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController a = sims.Add("Xvi48V8"), b = sims.Add("Xvi75V8"), c = sims.Add("Xvi75V8");
                app.Search(3);
                // rowUnderMouse is set to row a as a right-click over it would set it; the This
                // and All But This items act relative to that row.
                app.Ui(() => app.Form.GetType().GetField("rowUnderMouse", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(app.Form, app.Row(a.Ip.ToString())));
                app.Ui(() => app.Field<ToolStripMenuItem>("allButThisToolStripMenuItem1").PerformClick());       // Select, All But This
                Assert.False(app.Row(a.Ip.ToString()).Select);
                Assert.True(app.Row(b.Ip.ToString()).Select && app.Row(c.Ip.ToString()).Select);

                // Making a's Namen cell current opens it for editing, and Remove This must still
                // drop a while leaving b's and c's names intact.
                app.Ui(() => app.Grid.CurrentCell = app.Grid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == app.Row(a.Ip.ToString())).Cells["Namen"]);
                Assert.True(app.Ui(() => app.Grid.IsCurrentCellInEditMode));                                 // Name cell open, as CellEnter opens it
                app.Ui(() => app.Field<ToolStripMenuItem>("thisToolStripMenuItem1").PerformClick());           // Remove, This
                Assert.Null(app.Row(a.Ip.ToString()));
                Assert.Equal(new[] { b.Name, c.Name }, new[] { app.Row(b.Ip.ToString()).Namen, app.Row(c.Ip.ToString()).Namen });

                // With c unticked, Reboot Selected reaches only b. b shows Rebooting at once and
                // later returns to Online, with one reset counted by its simulator and none by
                // c's.
                app.Row(c.Ip.ToString()).Select = false;
                app.Ui(() => app.Field<ToolStripMenuItem>("selectedToolStripMenuItem2").PerformClick());       // Reboot, Selected
                Assert.Equal(XenaxData.XenaxState.Rebooting, app.Row(b.Ip.ToString()).State);
                AppHost.WaitFor(() => app.Row(b.Ip.ToString()).State == XenaxData.XenaxState.Online, "rebooted", 40000);
                Assert.Equal(1, b.ResetCount);
                Assert.Equal(0, c.ResetCount);

                sims.Host.Remove(c);
                // Refresh All is checked right after the click, with no wait: the removed c turns
                // NotReachable and b stays Online.
                app.Ui(() => app.Field<ToolStripMenuItem>("allToolStripMenuItem").PerformClick());             // Refresh, All
                Assert.Equal(XenaxData.XenaxState.NotReachable, app.Row(c.Ip.ToString()).State);
                Assert.Equal(XenaxData.XenaxState.Online, app.Row(b.Ip.ToString()).State);
            }
        }

        [Fact]
        public void ClickOnIpOpensControllerPage()
        {
            string log = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid() + ".log");
            // The launched address is read back from the file named by BROWSER_LOG, which gets a
            // unique name for each run.
            Environment.SetEnvironmentVariable("BROWSER_LOG", log);
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi48V8");
                app.Search(1);
                app.Enter(sim.Ip.ToString());
                int column = app.Ui(() => app.Grid.Columns["IpAddress"].Index);
                app.Call("dataGridView_CellContentClick", app.Grid, new DataGridViewCellEventArgs(column, 0));
                AppHost.WaitFor(() => File.Exists(log), "browser asked");
                Assert.Equal("http://" + sim.Ip, File.ReadAllText(log).Trim());
            }
        }
    }
}
