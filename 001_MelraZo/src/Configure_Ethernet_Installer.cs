/*
 * Two small modal dialogs: one edits three timeouts in milliseconds and, on OK, writes them to the
 * application settings and persists them; the other shows the program name with the assembly
 * version. The timeout dialog reads its start values from the settings in its constructor,
 * building each label-and-spinner row through AddRow. Only buttonOK_Click writes back, so closing
 * the window any other way leaves the settings as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Settings = XENAX_Ethernet_Installer.Properties.Settings;

namespace MelraZo
{
    /// <summary>
    /// The timeouts the program uses (milliseconds); OK saves them in the settings.
    /// </summary>
    public class Configure_Ethernet_Installer : Form
    {
        private readonly NumericUpDown numericSearch = new NumericUpDown();
        private readonly NumericUpDown numericUdp = new NumericUpDown();
        private readonly NumericUpDown numericTcp = new NumericUpDown();
        private readonly Button buttonOK = new Button();

        public Configure_Ethernet_Installer()
        {
            Text = "Configure";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 140);
            AddRow(0, "Search timeout [ms]", numericSearch, Settings.Default.SearchTimeout);
            AddRow(1, "UDP timeout [ms]", numericUdp, Settings.Default.UdpTimeout);
            AddRow(2, "TCP timeout [ms]", numericTcp, Settings.Default.TcpTimeout);
            buttonOK.Text = "OK";
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new Point(210, 105);
            buttonOK.Click += buttonOK_Click;
            Controls.Add(buttonOK);
            // Enter now runs buttonOK_Click, so pressing it saves exactly as a click does.
            AcceptButton = buttonOK;
        }

        /// <summary>
        /// Rows are spaced 30 pixels apart: row 1 puts its label at y 42 and its spinner at y 40,
        /// row 2 at 72 and 70.
        /// </summary>
        private void AddRow(int row, string text, NumericUpDown numeric, int value)
        {
            Controls.Add(new Label { Text = text, Location = new Point(10, 12 + row * 30), AutoSize = true });
            numeric.Name = text;
            numeric.Minimum = 100;
            numeric.Maximum = 60000;
            numeric.Increment = 100;
            // A stored value outside 100 to 60000 is clamped before it is assigned, since
            // NumericUpDown throws when Value leaves its range: a stored 50 shows as 100 and 90000
            // as 60000. Minimum and Maximum must be set before this line for the clamp to use
            // them.
            numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, value));
            numeric.Location = new Point(170, 10 + row * 30);
            numeric.Width = 115;
            Controls.Add(numeric);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The casts from decimal cannot overflow, as the spinners hold whole values from 100
            // to 60000; the three settings reach disk together in the Save call below.
            Settings.Default.SearchTimeout = (int)numericSearch.Value;
            Settings.Default.UdpTimeout = (int)numericUdp.Value;
            Settings.Default.TcpTimeout = (int)numericTcp.Value;
            Settings.Default.Save();
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>Program name and version.</summary>
    public class About_Form : Form
    {
        public About_Form()
        {
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 90);
            Controls.Add(new Label
            {
                Name = "labelVersion",
                Text = "PELVELIA Ethernet Installer\r\nVersion " + typeof(About_Form).Assembly.GetName().Version,
                Location = new Point(10, 10),
                AutoSize = true
            });
            // A button with a DialogResult closes the modal dialog when clicked, so no Click
            // handler is needed.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(210, 55) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
