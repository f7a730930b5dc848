using System.Drawing;
using System.Windows.Forms;

namespace MelraZo
{
  partial class Update_Dialogue
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Update_Dialogue));
            gBoxUpdateSelection = new System.Windows.Forms.GroupBox();
            textBoxSIGFW = new System.Windows.Forms.TextBox();
            buttonSIGFW = new System.Windows.Forms.Button();
            checkBoxFirmware = new CheckBoxPELVELIA();
            checkBoxWebMotion = new CheckBoxPELVELIA();
            checkBoxUpdateGUI = new CheckBoxPELVELIA();
            checkBoxBusModule = new CheckBoxPELVELIA();
            checkBoxApplication = new CheckBoxPELVELIA();
            checkBoxSMUFW = new CheckBoxPELVELIA();
            buttonSMUFW = new System.Windows.Forms.Button();
            buttonBusModule = new System.Windows.Forms.Button();
            buttonApplication = new System.Windows.Forms.Button();
            buttonUpdateGUI = new System.Windows.Forms.Button();
            buttonWebMotion = new System.Windows.Forms.Button();
            buttonFirmware = new System.Windows.Forms.Button();
            textBoxUpdateGUI = new System.Windows.Forms.TextBox();
            textBoxApplication = new System.Windows.Forms.TextBox();
            textBoxBusModule = new System.Windows.Forms.TextBox();
            textBoxSMUFW = new System.Windows.Forms.TextBox();
            textBoxWebMotion = new System.Windows.Forms.TextBox();
            textBoxFirmware = new System.Windows.Forms.TextBox();
            checkBoxSIGFW = new CheckBoxPELVELIA();
            buttonUpdate = new System.Windows.Forms.Button();
            labelAppWarning = new System.Windows.Forms.Label();
            textBoxCOPFW = new System.Windows.Forms.TextBox();
            buttonCOPFW = new System.Windows.Forms.Button();
            checkBoxCOPFW = new CheckBoxPELVELIA();
            gBoxUpdateSelection.SuspendLayout();
            SuspendLayout();
            // 
            // gBoxUpdateSelection
            // 
            gBoxUpdateSelection.Controls.Add(checkBoxCOPFW);
            gBoxUpdateSelection.Controls.Add(buttonCOPFW);
            gBoxUpdateSelection.Controls.Add(textBoxCOPFW);
            gBoxUpdateSelection.Controls.Add(textBoxSIGFW);
            gBoxUpdateSelection.Controls.Add(buttonSIGFW);
            gBoxUpdateSelection.Controls.Add(checkBoxFirmware);
            gBoxUpdateSelection.Controls.Add(checkBoxWebMotion);
            gBoxUpdateSelection.Controls.Add(checkBoxUpdateGUI);
            gBoxUpdateSelection.Controls.Add(checkBoxBusModule);
            gBoxUpdateSelection.Controls.Add(checkBoxApplication);
            gBoxUpdateSelection.Controls.Add(checkBoxSMUFW);
            gBoxUpdateSelection.Controls.Add(buttonSMUFW);
            gBoxUpdateSelection.Controls.Add(buttonBusModule);
            gBoxUpdateSelection.Controls.Add(buttonApplication);
            gBoxUpdateSelection.Controls.Add(buttonUpdateGUI);
            gBoxUpdateSelection.Controls.Add(buttonWebMotion);
            gBoxUpdateSelection.Controls.Add(buttonFirmware);
            gBoxUpdateSelection.Controls.Add(textBoxUpdateGUI);
            gBoxUpdateSelection.Controls.Add(textBoxApplication);
            gBoxUpdateSelection.Controls.Add(textBoxBusModule);
            gBoxUpdateSelection.Controls.Add(textBoxSMUFW);
            gBoxUpdateSelection.Controls.Add(textBoxWebMotion);
            gBoxUpdateSelection.Controls.Add(textBoxFirmware);
            gBoxUpdateSelection.Controls.Add(checkBoxSIGFW);
            gBoxUpdateSelection.ForeColor = Color.Orange;
            gBoxUpdateSelection.Location = new Point(14, 14);
            gBoxUpdateSelection.Margin = new Padding(4, 3, 4, 3);
            gBoxUpdateSelection.Name = "gBoxUpdateSelection";
            gBoxUpdateSelection.Padding = new Padding(4, 3, 4, 3);
            gBoxUpdateSelection.Size = new Size(778, 242);
            gBoxUpdateSelection.TabIndex = 0;
            gBoxUpdateSelection.TabStop = false;
            gBoxUpdateSelection.Text = "Available Updates";
            // 
            // textBoxSIGFW
            // 
            textBoxSIGFW.Enabled = false;
            textBoxSIGFW.Location = new Point(167, 182);
            textBoxSIGFW.Margin = new Padding(4, 3, 4, 3);
            textBoxSIGFW.Name = "textBoxSIGFW";
            textBoxSIGFW.Size = new Size(506, 23);
            textBoxSIGFW.TabIndex = 22;
            textBoxSIGFW.Text = "C:\\";
            // 
            // buttonSIGFW
            // 
            buttonSIGFW.ForeColor = Color.Black;
            buttonSIGFW.Location = new Point(680, 179);
            buttonSIGFW.Margin = new Padding(4, 3, 4, 3);
            buttonSIGFW.Name = "buttonSIGFW";
            buttonSIGFW.Size = new Size(88, 27);
            buttonSIGFW.TabIndex = 21;
            buttonSIGFW.Text = "Browse...";
            buttonSIGFW.UseVisualStyleBackColor = true;
            buttonSIGFW.Click += btn_Browse_Click;
            // 
            // checkBoxFirmware
            // 
            checkBoxFirmware.AutoSize = true;
            checkBoxFirmware.ForeColor = Color.Orange;
            checkBoxFirmware.Location = new Point(7, 22);
            checkBoxFirmware.Margin = new Padding(4, 3, 4, 3);
            checkBoxFirmware.Name = "checkBoxFirmware";
            checkBoxFirmware.Size = new Size(99, 19);
            checkBoxFirmware.TabIndex = 3;
            checkBoxFirmware.Text = "FW Controller";
            checkBoxFirmware.UseVisualStyleBackColor = true;
            // 
            // checkBoxWebMotion
            // 
            checkBoxWebMotion.AutoSize = true;
            checkBoxWebMotion.ForeColor = Color.Orange;
            checkBoxWebMotion.Location = new Point(7, 49);
            checkBoxWebMotion.Margin = new Padding(4, 3, 4, 3);
            checkBoxWebMotion.Name = "checkBoxWebMotion";
            checkBoxWebMotion.Size = new Size(89, 19);
            checkBoxWebMotion.TabIndex = 3;
            checkBoxWebMotion.Text = "Webmotion";
            checkBoxWebMotion.UseVisualStyleBackColor = true;
            // 
            // checkBoxUpdateGUI
            // 
            checkBoxUpdateGUI.AutoSize = true;
            checkBoxUpdateGUI.ForeColor = Color.Orange;
            checkBoxUpdateGUI.Location = new Point(7, 76);
            checkBoxUpdateGUI.Margin = new Padding(4, 3, 4, 3);
            checkBoxUpdateGUI.Name = "checkBoxUpdateGUI";
            checkBoxUpdateGUI.Size = new Size(86, 19);
            checkBoxUpdateGUI.TabIndex = 4;
            checkBoxUpdateGUI.Text = "Update GUI";
            checkBoxUpdateGUI.UseVisualStyleBackColor = true;
            // 
            // checkBoxBusModule
            // 
            checkBoxBusModule.AutoSize = true;
            checkBoxBusModule.ForeColor = Color.Orange;
            checkBoxBusModule.Location = new Point(7, 130);
            checkBoxBusModule.Margin = new Padding(4, 3, 4, 3);
            checkBoxBusModule.Name = "checkBoxBusModule";
            checkBoxBusModule.Size = new Size(106, 19);
            checkBoxBusModule.TabIndex = 20;
            checkBoxBusModule.Text = "FW Busmodule";
            checkBoxBusModule.UseVisualStyleBackColor = true;
            // 
            // checkBoxApplication
            // 
            checkBoxApplication.AutoSize = true;
            checkBoxApplication.ForeColor = Color.Orange;
            checkBoxApplication.Location = new Point(7, 103);
            checkBoxApplication.Margin = new Padding(4, 3, 4, 3);
            checkBoxApplication.Name = "checkBoxApplication";
            checkBoxApplication.Size = new Size(87, 19);
            checkBoxApplication.TabIndex = 3;
            checkBoxApplication.Text = "Application";
            checkBoxApplication.UseVisualStyleBackColor = true;
            checkBoxApplication.CheckedChanged += checkBoxApplication_CheckedChanged;
            // 
            // checkBoxSMUFW
            // 
            checkBoxSMUFW.AutoSize = true;
            checkBoxSMUFW.ForeColor = Color.Orange;
            checkBoxSMUFW.Location = new Point(7, 157);
            checkBoxSMUFW.Margin = new Padding(4, 3, 4, 3);
            checkBoxSMUFW.Name = "checkBoxSMUFW";
            checkBoxSMUFW.Size = new Size(71, 19);
            checkBoxSMUFW.TabIndex = 19;
            checkBoxSMUFW.Text = "FW SMU";
            checkBoxSMUFW.UseVisualStyleBackColor = true;
            // 
            // buttonSMUFW
            // 
            buttonSMUFW.ForeColor = Color.Black;
            buttonSMUFW.Location = new Point(680, 152);
            buttonSMUFW.Margin = new Padding(4, 3, 4, 3);
            buttonSMUFW.Name = "buttonSMUFW";
            buttonSMUFW.Size = new Size(88, 27);
            buttonSMUFW.TabIndex = 18;
            buttonSMUFW.Text = "Browse...";
            buttonSMUFW.UseVisualStyleBackColor = true;
            buttonSMUFW.Click += btn_Browse_Click;
            // 
            // buttonBusModule
            // 
            buttonBusModule.ForeColor = Color.Black;
            buttonBusModule.Location = new Point(680, 125);
            buttonBusModule.Margin = new Padding(4, 3, 4, 3);
            buttonBusModule.Name = "buttonBusModule";
            buttonBusModule.Size = new Size(88, 27);
            buttonBusModule.TabIndex = 17;
            buttonBusModule.Text = "Browse...";
            buttonBusModule.UseVisualStyleBackColor = true;
            buttonBusModule.Click += btn_Browse_Click;
            // 
            // buttonApplication
            // 
            buttonApplication.ForeColor = Color.Black;
            buttonApplication.Location = new Point(680, 98);
            buttonApplication.Margin = new Padding(4, 3, 4, 3);
            buttonApplication.Name = "buttonApplication";
            buttonApplication.Size = new Size(88, 27);
            buttonApplication.TabIndex = 16;
            buttonApplication.Text = "Browse...";
            buttonApplication.UseVisualStyleBackColor = true;
            buttonApplication.Click += btn_Browse_Click;
            // 
            // buttonUpdateGUI
            // 
            buttonUpdateGUI.ForeColor = Color.Black;
            buttonUpdateGUI.Location = new Point(680, 71);
            buttonUpdateGUI.Margin = new Padding(4, 3, 4, 3);
            buttonUpdateGUI.Name = "buttonUpdateGUI";
            buttonUpdateGUI.Size = new Size(88, 27);
            buttonUpdateGUI.TabIndex = 15;
            buttonUpdateGUI.Text = "Browse...";
            buttonUpdateGUI.UseVisualStyleBackColor = true;
            buttonUpdateGUI.Click += btn_Browse_Click;
            // 
            // buttonWebMotion
            // 
            buttonWebMotion.ForeColor = Color.Black;
            buttonWebMotion.Location = new Point(680, 44);
            buttonWebMotion.Margin = new Padding(4, 3, 4, 3);
            buttonWebMotion.Name = "buttonWebMotion";
            buttonWebMotion.Size = new Size(88, 27);
            buttonWebMotion.TabIndex = 14;
            buttonWebMotion.Text = "Browse...";
            buttonWebMotion.UseVisualStyleBackColor = true;
            buttonWebMotion.Click += btn_Browse_Click;
            // 
            // buttonFirmware
            // 
            buttonFirmware.ForeColor = Color.Black;
            buttonFirmware.Location = new Point(680, 17);
            buttonFirmware.Margin = new Padding(4, 3, 4, 3);
            buttonFirmware.Name = "buttonFirmware";
            buttonFirmware.Size = new Size(88, 27);
            buttonFirmware.TabIndex = 13;
            buttonFirmware.Text = "Browse...";
            buttonFirmware.UseVisualStyleBackColor = true;
            buttonFirmware.Click += btn_Browse_Click;
            // 
            // textBoxUpdateGUI
            // 
            textBoxUpdateGUI.Enabled = false;
            textBoxUpdateGUI.Location = new Point(167, 74);
            textBoxUpdateGUI.Margin = new Padding(4, 3, 4, 3);
            textBoxUpdateGUI.Name = "textBoxUpdateGUI";
            textBoxUpdateGUI.Size = new Size(506, 23);
            textBoxUpdateGUI.TabIndex = 12;
            textBoxUpdateGUI.Text = "C:\\";
            // 
            // textBoxApplication
            // 
            textBoxApplication.Enabled = false;
            textBoxApplication.Location = new Point(167, 101);
            textBoxApplication.Margin = new Padding(4, 3, 4, 3);
            textBoxApplication.Name = "textBoxApplication";
            textBoxApplication.Size = new Size(506, 23);
            textBoxApplication.TabIndex = 11;
            textBoxApplication.Text = "C:\\";
            // 
            // textBoxBusModule
            // 
            textBoxBusModule.Enabled = false;
            textBoxBusModule.Location = new Point(167, 128);
            textBoxBusModule.Margin = new Padding(4, 3, 4, 3);
            textBoxBusModule.Name = "textBoxBusModule";
            textBoxBusModule.Size = new Size(506, 23);
            textBoxBusModule.TabIndex = 10;
            textBoxBusModule.Text = "C:\\";
            // 
            // textBoxSMUFW
            // 
            textBoxSMUFW.Enabled = false;
            textBoxSMUFW.Location = new Point(167, 155);
            textBoxSMUFW.Margin = new Padding(4, 3, 4, 3);
            textBoxSMUFW.Name = "textBoxSMUFW";
            textBoxSMUFW.Size = new Size(506, 23);
            textBoxSMUFW.TabIndex = 9;
            textBoxSMUFW.Text = "C:\\";
            // 
            // textBoxWebMotion
            // 
            textBoxWebMotion.Enabled = false;
            textBoxWebMotion.Location = new Point(167, 47);
            textBoxWebMotion.Margin = new Padding(4, 3, 4, 3);
            textBoxWebMotion.Name = "textBoxWebMotion";
            textBoxWebMotion.Size = new Size(506, 23);
            textBoxWebMotion.TabIndex = 7;
            textBoxWebMotion.Text = "C:\\";
            // 
            // textBoxFirmware
            // 
            textBoxFirmware.Enabled = false;
            textBoxFirmware.Location = new Point(167, 20);
            textBoxFirmware.Margin = new Padding(4, 3, 4, 3);
            textBoxFirmware.Name = "textBoxFirmware";
            textBoxFirmware.Size = new Size(506, 23);
            textBoxFirmware.TabIndex = 6;
            textBoxFirmware.Text = "C:\\";
            // 
            // checkBoxSIGFW
            // 
            checkBoxSIGFW.AutoSize = true;
            checkBoxSIGFW.ForeColor = Color.Orange;
            checkBoxSIGFW.Location = new Point(7, 184);
            checkBoxSIGFW.Margin = new Padding(4, 3, 4, 3);
            checkBoxSIGFW.Name = "checkBoxSIGFW";
            checkBoxSIGFW.Size = new Size(103, 19);
            checkBoxSIGFW.TabIndex = 23;
            checkBoxSIGFW.Text = "FW Signateq®";
            checkBoxSIGFW.UseVisualStyleBackColor = true;
            // 
            // buttonUpdate
            // 
            buttonUpdate.ForeColor = Color.Black;
            buttonUpdate.Location = new Point(694, 262);
            buttonUpdate.Margin = new Padding(4, 3, 4, 3);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new Size(88, 27);
            buttonUpdate.TabIndex = 1;
            buttonUpdate.Text = "Update";
            buttonUpdate.UseVisualStyleBackColor = true;
            buttonUpdate.Click += buttonUpdate_Click;
            // 
            // labelAppWarning
            // 
            labelAppWarning.AutoSize = true;
            labelAppWarning.ForeColor = Color.FromArgb(180, 41, 41);
            labelAppWarning.Location = new Point(477, 268);
            labelAppWarning.Margin = new Padding(4, 0, 4, 0);
            labelAppWarning.Name = "labelAppWarning";
            labelAppWarning.Size = new Size(202, 15);
            labelAppWarning.TabIndex = 2;
            labelAppWarning.Text = "Previous application data will be lost!";
            labelAppWarning.Visible = false;
            // 
            // textBoxCOPFW
            // 
            textBoxCOPFW.Enabled = false;
            textBoxCOPFW.Location = new Point(167, 209);
            textBoxCOPFW.Margin = new Padding(4, 3, 4, 3);
            textBoxCOPFW.Name = "textBoxCOPFW";
            textBoxCOPFW.Size = new Size(506, 23);
            textBoxCOPFW.TabIndex = 24;
            textBoxCOPFW.Text = "C:\\";
            // 
            // buttonCOPFW
            // 
            buttonCOPFW.ForeColor = Color.Black;
            buttonCOPFW.Location = new Point(680, 206);
            buttonCOPFW.Margin = new Padding(4, 3, 4, 3);
            buttonCOPFW.Name = "buttonCOPFW";
            buttonCOPFW.Size = new Size(88, 27);
            buttonCOPFW.TabIndex = 25;
            buttonCOPFW.Text = "Browse...";
            buttonCOPFW.UseVisualStyleBackColor = true;
            buttonCOPFW.Click += btn_Browse_Click;
            // 
            // checkBoxCOPFW
            // 
            checkBoxCOPFW.AutoSize = true;
            checkBoxCOPFW.ForeColor = Color.Orange;
            checkBoxCOPFW.Location = new Point(7, 211);
            checkBoxCOPFW.Margin = new Padding(4, 3, 4, 3);
            checkBoxCOPFW.Name = "checkBoxCOPFW";
            checkBoxCOPFW.Size = new Size(117, 19);
            checkBoxCOPFW.TabIndex = 26;
            checkBoxCOPFW.Text = "FW Co-Processor";
            checkBoxCOPFW.UseVisualStyleBackColor = true;
            // 
            // Update_Dialogue
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(45, 45, 45);
            ClientSize = new Size(802, 297);
            Controls.Add(labelAppWarning);
            Controls.Add(buttonUpdate);
            Controls.Add(gBoxUpdateSelection);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(4, 3, 4, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Update_Dialogue";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update Selection";
            FormClosing += XENAX_Update_FormClosing;
            gBoxUpdateSelection.ResumeLayout(false);
            gBoxUpdateSelection.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

    }
    #endregion

    private System.Windows.Forms.GroupBox gBoxUpdateSelection;
    private System.Windows.Forms.Button buttonUpdate;
    private System.Windows.Forms.Button buttonSMUFW;
    private System.Windows.Forms.Button buttonBusModule;
    private System.Windows.Forms.Button buttonApplication;
    private System.Windows.Forms.Button buttonUpdateGUI;
    private System.Windows.Forms.Button buttonWebMotion;
    private System.Windows.Forms.Button buttonFirmware;
    private System.Windows.Forms.TextBox textBoxUpdateGUI;
    private System.Windows.Forms.TextBox textBoxApplication;
    private System.Windows.Forms.TextBox textBoxBusModule;
    private System.Windows.Forms.TextBox textBoxSMUFW;
    private System.Windows.Forms.TextBox textBoxWebMotion;
    private System.Windows.Forms.TextBox textBoxFirmware;
    private System.Windows.Forms.Label labelAppWarning;
    private CheckBoxPELVELIA checkBoxSMUFW;
    private CheckBoxPELVELIA checkBoxFirmware;
    private CheckBoxPELVELIA checkBoxWebMotion;
    private CheckBoxPELVELIA checkBoxUpdateGUI;
    private CheckBoxPELVELIA checkBoxBusModule;
    private CheckBoxPELVELIA checkBoxApplication;
    private System.Windows.Forms.Button buttonSIGFW;
    private CheckBoxPELVELIA checkBoxSIGFW;
    private System.Windows.Forms.TextBox textBoxSIGFW;
    private CheckBoxPELVELIA checkBoxCOPFW;
    private System.Windows.Forms.Button buttonCOPFW;
    private System.Windows.Forms.TextBox textBoxCOPFW;
  }
}
