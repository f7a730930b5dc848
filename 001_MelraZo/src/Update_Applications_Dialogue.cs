/*
 * Lets the user choose one or more application files and, on Update, closes with OK and Updates
 * set to Applications. Browsing writes two values into InstallerPersistentSettings: the display
 * path in Applications and the chosen files in UpdateApplications. The Update handler checks those
 * same values before accepting. Every close copies Applications into the application settings and
 * saves them. Callers open the dialog through IController_Update, whose ShowDialog methods forward
 * to the Form's own.
 */
namespace MelraZo
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using XENAX_Ethernet_Installer;

    #region GlobalUpdate
    //----------------------------------------------------------------------Global Update
    public class Update_Applications_Dialogue : Form, IController_Update
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only a successful Update click sets this; after a cancel or a rejected click it keeps
        /// its default value.
        /// </summary>
        public UpdateTypes Updates { get; private set; }

        private System.Windows.Forms.TextBox textBox_App;
        private System.Windows.Forms.Button btn_B_App;
        private System.Windows.Forms.GroupBox groupBox_updateApp;
        private System.Windows.Forms.Button btn_UpdateApp;
        private System.Windows.Forms.Label labelAppWarning;

        public Update_Applications_Dialogue()
        {
            InitializeComponent();

            textBox_App.Text = InstallerPersistentSettings.Applications;
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;

            // The text box is set to the start folder before the dialog opens, so after a cancel
            // it shows that folder while the stored settings stay unchanged.
            if (Directory.Exists(Path.GetDirectoryName(InstallerPersistentSettings.Applications)))
            {
                dialog.InitialDirectory = Path.GetDirectoryName(InstallerPersistentSettings.Applications);
                textBox_App.Text = dialog.InitialDirectory;
            }

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBox_App.Text = dialog.FileName;
                // With several files picked, the text becomes the folder plus a marker, e.g.
                // C:\Apps\a.exe and C:\Apps\b.exe give "C:\Apps\ - Multiple", which is not a real
                // path.
                if (dialog.FileNames.Count() != 1)
                {
                    textBox_App.Text = Path.GetDirectoryName(textBox_App.Text) + "\\ - Multiple";
                }

                InstallerPersistentSettings.Applications = textBox_App.Text;
                InstallerPersistentSettings.UpdateApplications = new List<string>(dialog.FileNames);
            }
        }

        private void XenaxUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including cancel, so the last browsed path is kept for the next
            // session.
            XENAX_Ethernet_Installer.Properties.Settings.Default.ApplicationDir = InstallerPersistentSettings.Applications;
            XENAX_Ethernet_Installer.Properties.Settings.Default.Save();
        }

        private void btn_UpdateApp_Click(object sender, EventArgs e)
        {
            // Passes if the stored path is an existing folder or if any file list is stored.
            if (Directory.Exists(InstallerPersistentSettings.Applications) || InstallerPersistentSettings.UpdateApplications != null)
            {
                Updates = UpdateTypes.Applications;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // The marker text alone cannot rebuild the file list, so the user is asked to
                // browse again rather than told the path is invalid.
                if (InstallerPersistentSettings.Applications.EndsWith("\\ - Multiple"))
                {
                    messageReselectFiles();
                }
                else
                {
                    messageInvalidPath();
                }
            }
        }

        private void messageInvalidPath()
        {
            MessageBox.Show("Update path is invalid or file do not exist.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void messageReselectFiles()
        {
            MessageBox.Show("Please browse for files again.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Update_Applications_Dialogue));
            this.textBox_App = new System.Windows.Forms.TextBox();
            this.btn_B_App = new System.Windows.Forms.Button();
            this.groupBox_updateApp = new System.Windows.Forms.GroupBox();
            this.btn_UpdateApp = new System.Windows.Forms.Button();
            this.labelAppWarning = new System.Windows.Forms.Label();
            this.groupBox_updateApp.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_App
            // 
            this.textBox_App.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_App.Location = new System.Drawing.Point(6, 21);
            this.textBox_App.Name = "textBox_App";
            this.textBox_App.ReadOnly = true;
            this.textBox_App.Size = new System.Drawing.Size(298, 20);
            this.textBox_App.TabIndex = 19;
            this.textBox_App.Text = "C:\\";
            // 
            // btn_B_App
            // 
            this.btn_B_App.ForeColor = System.Drawing.Color.Black;
            this.btn_B_App.Location = new System.Drawing.Point(310, 19);
            this.btn_B_App.Name = "btn_B_App";
            this.btn_B_App.Size = new System.Drawing.Size(75, 23);
            this.btn_B_App.TabIndex = 18;
            this.btn_B_App.Text = "Browse...";
            this.btn_B_App.UseVisualStyleBackColor = true;
            this.btn_B_App.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // groupBox_updateApp
            // 
            this.groupBox_updateApp.Controls.Add(this.btn_B_App);
            this.groupBox_updateApp.Controls.Add(this.textBox_App);
            this.groupBox_updateApp.ForeColor = System.Drawing.Color.Orange;
            this.groupBox_updateApp.Location = new System.Drawing.Point(12, 12);
            this.groupBox_updateApp.Name = "groupBox_updateApp";
            this.groupBox_updateApp.Size = new System.Drawing.Size(394, 54);
            this.groupBox_updateApp.TabIndex = 11;
            this.groupBox_updateApp.TabStop = false;
            this.groupBox_updateApp.Text = "path to applications";
            // 
            // btn_UpdateApp
            // 
            this.btn_UpdateApp.ForeColor = System.Drawing.Color.Black;
            this.btn_UpdateApp.Location = new System.Drawing.Point(308, 72);
            this.btn_UpdateApp.Name = "btn_UpdateApp";
            this.btn_UpdateApp.Size = new System.Drawing.Size(98, 23);
            this.btn_UpdateApp.TabIndex = 20;
            this.btn_UpdateApp.Text = "Update";
            this.btn_UpdateApp.UseVisualStyleBackColor = true;
            this.btn_UpdateApp.Click += new System.EventHandler(this.btn_UpdateApp_Click);
            // 
            // labelAppWarning
            // 
            this.labelAppWarning.AutoSize = true;
            this.labelAppWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(41)))), ((int)(((byte)(41)))));
            this.labelAppWarning.Location = new System.Drawing.Point(122, 77);
            this.labelAppWarning.Name = "labelAppWarning";
            this.labelAppWarning.Size = new System.Drawing.Size(180, 13);
            this.labelAppWarning.TabIndex = 21;
            this.labelAppWarning.Text = "Previous application data will be lost!";
            // 
            // Update_Applications_Dialogue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(45)))), ((int)(((byte)(45)))));
            this.ClientSize = new System.Drawing.Size(419, 103);
            this.Controls.Add(this.labelAppWarning);
            this.Controls.Add(this.btn_UpdateApp);
            this.Controls.Add(this.groupBox_updateApp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Update_Applications_Dialogue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XenaxUpdate_FormClosing);
            this.groupBox_updateApp.ResumeLayout(false);
            this.groupBox_updateApp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        DialogResult IController_Update.ShowDialog()
        {
            return base.ShowDialog();
        }

        DialogResult IController_Update.ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }
    }
    #endregion GlobalUpdate

}
