/*
 * Checks that the main window opens with its title, grid columns, logo and an interface on the
 * test subnet. It also checks that closing the window stores the persistent settings, and that the
 * Configure and About dialogs work from the menu.
 */
using System.Linq;
using System.Windows.Forms;
using XENAX_Ethernet_Installer;
using Xunit;
using Settings = XENAX_Ethernet_Installer.Properties.Settings;

namespace MelraZo.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensAndClosingSavesSettings()
        {
            // A unique path ensures the stored value can only have come from this run.
            string path = "/tmp/busmodule-" + System.Guid.NewGuid() + ".flash";
            using (AppHost app = new AppHost())
            {
                Assert.Equal("PELVELIA Ethernet Installer", app.Ui(() => app.Form.Text));
                Assert.Equal(new[] { "Select", "Type", "Namen", "IpAddress", "MACAddress", "NewIPAddress", "SubNetMask", "Status", "Progress" },
                    app.Ui(() => app.Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray()));
                Assert.NotNull(app.Ui(() => app.Field<PictureBox>("pictureBoxLogo").Image));
                Assert.Contains("10.10.0.1", app.Ui(() => app.Field<CheckedListBox>("checkListBoxSelectIP").Items.Cast<object>().Select(o => o.ToString()).ToList()));
                // This is set while the window is open. Dispose closes the window, and the reload
                // then shows that closing wrote the path to FirmwareBusmodulePath and that Load
                // reads it back.
                InstallerPersistentSettings.Busmodule = path;
            }
            Settings.Default.Reload();
            Assert.Equal(path, Settings.Default.FirmwareBusmodulePath);
            InstallerPersistentSettings.Load();
            Assert.Equal(path, InstallerPersistentSettings.Busmodule);
        }

        [Fact]
        public void ConfigureSavesTimeoutAndAboutOpens()
        {
            using (AppHost app = new AppHost())
            {
                // Posted, because the menu item opens a modal dialog and Ui would block until that
                // dialog closed.
                app.Post(() => app.Field<ToolStripMenuItem>("configureToolStripMenuItem").PerformClick());
                Form configure = app.WaitForForm("Configure");
                app.Ui(() =>
                {
                    ((NumericUpDown)configure.Controls["Search timeout [ms]"]).Value = 1700;
                    ((Button)configure.Controls["buttonOK"]).PerformClick();
                });
                // After OK, the new timeout must reach both the window's field and the saved
                // settings.
                AppHost.WaitFor(() => app.Field<int>("searchTimeout") == 1700, "timeout applied");
                Settings.Default.Reload();
                Assert.Equal(1700, Settings.Default.SearchTimeout);

                app.Post(() => app.Field<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick());
                Form about = app.WaitForForm("About");
                // The About dialog's version label must contain the word Version.
                Assert.Contains("Version", app.Ui(() => about.Controls["labelVersion"].Text));
                app.Ui(() => about.Close());
            }
        }
    }
}
