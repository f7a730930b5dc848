/*
 * Drives the main window's application backup against simulated controllers and checks each saved
 * file by loading it back. The Backup helper searches, makes the controller's row current and
 * clicks the backup button. It then fills in or cancels the Save As dialog, found by walking that
 * dialog's controls, and waits for the row to end as saved or not saved. The JSON pass also
 * restores through the Update dialog, using UpdateTests' helpers, first from an empty file and
 * then from the backup, and then backs up once more to compare.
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
    public class BackupTests
    {
        /// <summary>
        /// Flattens a control tree depth first: each child, then all of its descendants. The root
        /// itself is not included, so controls nested inside the file dialog's panels are still
        /// found.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Backs up the controller's application and answers the save dialog: a path, or null to cancel.</summary>
        private static XenaxData Backup(AppHost app, SimController sim, string file)
        {
            // Search waits for at least one row, so the row is picked by the simulator's address
            // next.
            app.Search(1);
            app.Enter(sim.Ip.ToString());
            app.Click("btn_AppBackup");
            // Click posts the handler, so the modal save dialog is already running on the UI
            // thread while this waits for it by its title.
            Form save = app.WaitForForm("Save As");
            app.Ui(() =>
            {
                // The first combo box whose text is still empty is taken as the file name field
                // and given the path.
                if (file != null)
                    All(save).OfType<ComboBox>().First(c => c.Text == "").Text = file;
                Button button = All(save).OfType<Button>().First(b => b.Text == (file != null ? "Save" : "Cancel"));
                // OnClick is protected, so it is reached by reflection; it raises the button's
                // Click as a press would.
                typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
            });
            XenaxData row = app.Row(sim.Ip.ToString());
            // Either end state stops the wait, and the caller checks which one was reached, so a
            // cancel does not time out.
            AppHost.WaitFor(() => row.State == XenaxData.XenaxState.ApplBackupSaved || row.State == XenaxData.XenaxState.ApplBackupNSaved, "backup over");
            return row;
        }

        [Fact]
        public void BackupsOfJsonAndLegacyApplicationsLoadBack()
        {
            // A fresh random directory keeps files from other runs out of the comparison.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            JsonApplication expected = new JsonApplication();
            // The parsed controller JSON gives the lines that a JSON backup is expected to load
            // back as.
            expected.parseData(TestData.ControllerJson());
            // Each pass gets its own simulators and window: Xvi48V8 holds the JSON form and
            // Xvi75V8S the legacy line list.
            foreach (bool json in new[] { true, false })
            {
                using (Controllers sims = new Controllers())
                using (AppHost app = new AppHost())
                {
                    SimController sim = sims.Add(json ? "Xvi48V8" : "Xvi75V8S");
                    sim.Application = json ? new List<string> { TestData.ControllerJson() } : TestData.LegacyLines();
                    string file = Path.Combine(dir, json ? "backup.json" : "backup.txt");
                    Assert.Equal(XenaxData.XenaxState.ApplBackupSaved, Backup(app, sim, file).State);

                    XenaxApplication back = new XenaxApplication();
                    Assert.True(back.Load(file));
                    // For JSON, each parsed entry is split at line feeds, empty lines are dropped
                    // and trailing carriage returns are cut, so "a\r\n\r\nb" gives "a" and "b".
                    // Legacy lines must come back unchanged.
                    Assert.Equal(json ? expected.Application.SelectMany(l => l.Split('\n')).Where(l => l.Trim('\r') != "").Select(l => l.TrimEnd('\r')) : TestData.LegacyLines(), back.Application);
                    // Only the JSON pass goes on to the restore checks.
                    if (!json)
                        continue;
                    // the backup goes back with Update; an empty file fails the row and leaves the controller as it was
                    string empty = Path.Combine(dir, "empty.json");
                    File.WriteAllText(empty, "");
                    foreach (string restore in new[] { empty, file })
                    {
                        // Taken before each attempt, so a failed restore can be shown to leave the
                        // controller's lines as they were.
                        List<string> before = sim.Application;
                        app.Click("btn_Update");
                        Form dialog = app.WaitForForm("Update Selection Xvi48V8");
                        UpdateTests.Choose(app, dialog, "Application", restore, f => InstallerPersistentSettings.Applikation48 = f);
                        app.Ui(() => UpdateTests.Run(dialog, "buttonUpdate_Click"));
                        // The empty file must end in ErrorAppl and the real backup in
                        // ApplDownloadFinish.
                        XenaxData.XenaxState end = restore == file ? XenaxData.XenaxState.ApplDownloadFinish : XenaxData.XenaxState.ErrorAppl;
                        AppHost.WaitFor(() => app.Row(sim.Ip.ToString()).State == end, "restore " + end);
                        // A good restore leaves the controller holding exactly the lines loaded
                        // from the backup.
                        Assert.Equal(restore == file ? back.Application : before, sim.Application);
                    }
                    // and a backup of what it now holds gives the same lines again
                    string again = Path.Combine(dir, "again.json");
                    // The row is already current, so this backup reuses it after a fresh search.
                    Backup(app, sim, again);
                    Assert.True(back.Load(again));
                    Assert.Equal(sim.Application, back.Application);
                }
            }
        }

        /// <summary>
        /// A cancelled Save As must leave the row in ApplBackupNSaved, with the first row's status
        /// cell coloured orange.
        /// </summary>
        [Fact]
        public void CancelledBackupMarksRowOrange()
        {
            using (Controllers sims = new Controllers())
            using (AppHost app = new AppHost())
            {
                SimController sim = sims.Add("Xvi75V8S");
                sim.Application = TestData.LegacyLines();
                XenaxData row = Backup(app, sim, null);
                Assert.Equal(XenaxData.XenaxState.ApplBackupNSaved, row.State);
                Assert.Equal(Color.Orange, app.Ui(() => app.Grid.Rows[0].Cells["Status"].Style.BackColor));
            }
        }
    }
}
