/*
 * Sends firmware, applications and WebMotion files to simulated controllers through the update
 * dialogs and checks what each controller received. Helpers write temp files, read a dialog's
 * private fields and call its private handlers by reflection. Choose sets up one row of the
 * per-controller dialog as Browse... would, and BackupTests uses it too. The tests cover one
 * controller, several selected controllers, a WebMotion file with and without its marker, and
 * missing files that keep the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ControllerSim;
using TransferXENAXData.Data;
using TransferXENAXData.Tests;
using Xunit;
using XENAX_Ethernet_Installer;

namespace MelraZo.Tests
{
    public class UpdateTests
    {
        private static string TempFile(string name, string content)
        {
            // Each file gets its own random directory, so tests reusing names such as app.txt
            // never share a file.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, content);
            return file;
        }

        private static T Get<T>(Form form, string field) => (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Handlers are invoked with a null sender and EventArgs.Empty, which is all these tests
        /// pass them.
        /// </summary>
        internal static void Run(Form form, string method) => form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

        /// <summary>Ticks a row of the update dialog and gives it a file, as its Browse... button does.</summary>
        internal static void Choose(AppHost app, Form dialog, string row, string file, Action<string> remember)
        {
            app.Ui(() =>
            {
                // The remember callback stores the path in the setting for that row and controller
                // type before the text box and tick are set.
                remember(file);
                Get<TextBox>(dialog, "textBox" + row).Text = file;
                Get<CheckBox>(dialog, "checkBox" + row).Checked = true;
            });
        }

        [Fact]
        public void FirmwareAndApplicationReachOneController()
        {
            // Three S-record lines are joined with CRLF; the controller's FW image must equal them
            // line for line.
            string[] mot = { "S00600004844521B", "S1130000285F245F2212226A000424290008237C2A", "S9030000FC" };
            string firmware = TempFile("fw.mot", string.Join("\r\n", mot));
            string application = TempFile("app.txt", string.Join("\r\n", TestData.LegacyLines()));
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi75V8S");
                app.Search(1);
                app.Enter(sim.Ip.ToString());
                app.Click("btn_Update");
                Form dialog = app.WaitForForm("Update Selection Xvi75V8S");
                Choose(app, dialog, "Firmware", firmware, f => InstallerPersistentSettings.FirmwareXvi75S = f);
                Choose(app, dialog, "Application", application, f => InstallerPersistentSettings.Applikation75S = f);
                // Ui blocks only until the handler returns, and the transfer itself is awaited
                // next.
                app.Ui(() => Run(dialog, "buttonUpdate_Click"));

                XenaxData row = app.Row(sim.Ip.ToString());
                // ApplDownloadFinish is the final state here, reached after both the firmware and
                // the application were sent; the wait allows up to 60 seconds.
                AppHost.WaitFor(() => row.State == XenaxData.XenaxState.ApplDownloadFinish, "update finished, not " + row.State, 60000);
                Assert.Equal(mot, sim.Images["FW"]);
                Assert.Equal(TestData.LegacyLines(), sim.Application);
                // A finished row shows 100 percent and a green status cell.
                Assert.Equal(100, row.Progress);
                Assert.Equal(Color.Green, app.Ui(() => app.Grid.Rows[0].Cells["Status"].Style.BackColor));
            }
        }

        [Fact]
        public void ApplicationsReachSeveralControllers()
        {
            string legacy = TempFile("app.txt", string.Join("\r\n", TestData.LegacyLines()));
            string json = TempFile("app.json", TestData.ControllerJson());
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                // One Xvi75V8S and one Xvi48V8 are both ticked and get the same list of
                // application files.
                SimController tcp = sims.Add("Xvi75V8S"), http = sims.Add("Xvi48V8");
                app.Search(2);
                app.Row(tcp.Ip.ToString()).Select = true;
                app.Row(http.Ip.ToString()).Select = true;
                // JSON first, legacy second, so the legacy lines are what each controller holds at
                // the end.
                InstallerPersistentSettings.UpdateApplications = new List<string> { json, legacy };
                // nothing saved yet: Browse... opens the file dialog with the setting's default
                InstallerPersistentSettings.Applications = (string)XENAX_Ethernet_Installer.Properties.Settings.Default.Properties["ApplicationDir"].DefaultValue;
                app.Click("btn_Update");
                Form dialog = app.WaitForForm("Application Selection");
                // Posted, because Browse... opens a modal Open dialog, which is closed without a
                // choice.
                app.Post(() => Run(dialog, "btn_Browse_Click"));
                Form open = app.WaitForForm("Open");
                app.Ui(() => open.Close());
                app.Ui(() => Run(dialog, "btn_UpdateApp_Click"));
                // each row finishes once per file: the legacy file, sent last, marks the end
                AppHost.WaitFor(() => new[] { tcp, http }.All(sim => app.Row(sim.Ip.ToString()).State == XenaxData.XenaxState.ApplDownloadFinish
                    && sim.Application.SequenceEqual(TestData.LegacyLines())), "both updated", 60000);
            }
        }

        [Fact]
        public void WebMotionReachesXPortFromCoB1On()
        {
            // Only the part from CoB1 on may reach the controller: Web1 must hold "CoB1" and the
            // 1300 w's without the leading header bytes. A file with no such marker must end in
            // ErrorWM.
            string lxi = TempFile("web.lxi", "HEADER-BYTES" + "CoB1" + new string('w', 1300));
            string broken = TempFile("broken.lxi", "no marker in here");
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi75V8");
                app.Search(1);
                app.Enter(sim.Ip.ToString());
                XenaxData row = app.Row(sim.Ip.ToString());
                foreach (string file in new[] { lxi, broken })
                {
                    app.Click("btn_Update");
                    Form dialog = app.WaitForForm("Update Selection Xvi75V8");
                    Choose(app, dialog, "WebMotion", file, f => InstallerPersistentSettings.WebMotion75 = f);
                    app.Ui(() => Run(dialog, "buttonUpdate_Click"));
                    XenaxData.XenaxState expected = file == lxi ? XenaxData.XenaxState.WebMotionUpdateFinish : XenaxData.XenaxState.ErrorWM;
                    AppHost.WaitFor(() => row.State == expected, "WebMotion " + expected + ", not " + row.State, 30000);
                    if (file == lxi)
                        Assert.Equal("CoB1" + new string('w', 1300), System.Text.Encoding.ASCII.GetString(sim.Web1));
                    // The row is set back to Online between passes.
                    row.State = XenaxData.XenaxState.Online;
                }
            }
        }

        [Fact]
        public void MissingFileWarnsAndKeepsDialogOpen()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi48V8");
                app.Search(1);
                app.Enter(sim.Ip.ToString());
                app.Click("btn_Update");
                Form dialog = app.WaitForForm("Update Selection Xvi48V8");
                Choose(app, dialog, "Firmware", "/no/such/firmware.mot", f => InstallerPersistentSettings.FirmwareXvi48 = f);
                // Posted, because a missing file shows a modal Warning that the test must close.
                app.Post(() => Run(dialog, "buttonUpdate_Click"));
                Form warning = app.WaitForForm("Warning");
                app.Ui(() => warning.Close());
                // After the warning the dialog is still open, and closing it leaves the row Online
                // with nothing sent.
                Assert.True(app.Ui(() => dialog.Visible));
                app.Ui(() => dialog.Close());
                Assert.Equal(XenaxData.XenaxState.Online, app.Row(sim.Ip.ToString()).State);

                // a row that passed a click failed by a later row, then unchecked, is not sent
                string firmware = TempFile("fw.mot", "S9030000FC");
                string application = TempFile("app.txt", string.Join("\r\n", TestData.LegacyLines()));
                app.Click("btn_Update");
                dialog = app.WaitForForm("Update Selection Xvi48V8");
                Choose(app, dialog, "Firmware", firmware, f => InstallerPersistentSettings.FirmwareXvi48 = f);
                // The firmware exists but the application is missing, so this click also warns.
                Choose(app, dialog, "Application", "/no/such/app.txt", f => InstallerPersistentSettings.Applikation48 = f);
                app.Post(() => Run(dialog, "buttonUpdate_Click"));
                warning = app.WaitForForm("Warning");
                app.Ui(() => warning.Close());
                // With firmware unticked and the application fixed, only Applications is sent and
                // no FW image reaches the controller.
                app.Ui(() => Get<CheckBox>(dialog, "checkBoxFirmware").Checked = false);
                Choose(app, dialog, "Application", application, f => InstallerPersistentSettings.Applikation48 = f);
                app.Ui(() => Run(dialog, "buttonUpdate_Click"));
                Assert.Equal(UpdateTypes.Applications, ((IController_Update)dialog).Updates);
                AppHost.WaitFor(() => app.Row(sim.Ip.ToString()).State == XenaxData.XenaxState.ApplDownloadFinish, "application sent", 30000);
                Assert.False(sim.Images.ContainsKey("FW"));
            }
        }
    }
}
