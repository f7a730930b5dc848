using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MelraZo_App));
            this.backgroundWorkerSearch = new System.ComponentModel.BackgroundWorker();
            this.btn_SetNewIP = new System.Windows.Forms.Button();
            this.backgroundWorkerSetIP = new System.ComponentModel.BackgroundWorker();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.checkListBoxSelectIP = new System.Windows.Forms.CheckedListBox();
            this.contextMenuStripNIC = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.textBox_IncIP = new System.Windows.Forms.TextBox();
            this.btn_IncrementIP = new System.Windows.Forms.Button();
            this.treeView = new System.Windows.Forms.TreeView();
            this.groupBoxUpdate = new System.Windows.Forms.GroupBox();
            this.btn_AppBackup = new System.Windows.Forms.Button();
            this.btn_Update = new System.Windows.Forms.Button();
            this.groupBoxConfig = new System.Windows.Forms.GroupBox();
            this.btn_Ident = new System.Windows.Forms.Button();
            this.btn_SearchXENAX = new System.Windows.Forms.Button();
            this.groupBoxSearchIdent = new System.Windows.Forms.GroupBox();
            this.btn_AddDevice = new System.Windows.Forms.Button();
            this.groupBoxSelectNIC = new System.Windows.Forms.GroupBox();
            this.processStartupdate = new System.Diagnostics.Process();
            this.richTextBoxErrorDetail = new System.Windows.Forms.RichTextBox();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuStripGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sameTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thisToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.allButThisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allButSelectedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sameTypeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.restartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thisToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightedToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.sameTypeToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thisToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.highlightedToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.allButThisToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.allButSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sameTypeToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.panelDataGridView = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.contextMenuStripMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipNIC = new System.Windows.Forms.ToolTip(this.components);
            this.hamburgerButtonMainMenu = new MelraZo.GUI.HamburgerButton();
            this.contextMenuStripNIC.SuspendLayout();
            this.groupBoxUpdate.SuspendLayout();
            this.groupBoxConfig.SuspendLayout();
            this.groupBoxSearchIdent.SuspendLayout();
            this.groupBoxSelectNIC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.contextMenuStripGridView.SuspendLayout();
            this.panelDataGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.contextMenuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkerSearch
            // 
            this.backgroundWorkerSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSearch_DoWork);
            this.backgroundWorkerSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSearch_RunWorkerCompleted);
            // 
            // btn_SetNewIP
            // 
            this.btn_SetNewIP.FlatStyle = FlatStyle.System;
            this.btn_SetNewIP.ForeColor = System.Drawing.Color.Black;
            this.btn_SetNewIP.Location = new System.Drawing.Point(7, 20);
            this.btn_SetNewIP.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_SetNewIP.Name = "btn_SetNewIP";
            this.btn_SetNewIP.Size = new System.Drawing.Size(88, 27);
            this.btn_SetNewIP.TabIndex = 3;
            this.btn_SetNewIP.Text = "Write Config";
            this.btn_SetNewIP.UseVisualStyleBackColor = true;
            this.btn_SetNewIP.Click += new System.EventHandler(this.btn_SetNewIP_Click);
            // 
            // backgroundWorkerSetIP
            // 
            this.backgroundWorkerSetIP.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSetIP_DoWork);
            this.backgroundWorkerSetIP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSetIP_RunWorkerCompleted);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(14, 712);
            this.progressBar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(288, 27);
            this.progressBar.TabIndex = 16;
            // 
            // checkListBoxSelectIP
            // 
            this.checkListBoxSelectIP.CheckOnClick = true;
            this.checkListBoxSelectIP.ContextMenuStrip = this.contextMenuStripNIC;
            this.checkListBoxSelectIP.FormattingEnabled = true;
            this.checkListBoxSelectIP.Location = new System.Drawing.Point(7, 20);
            this.checkListBoxSelectIP.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkListBoxSelectIP.Name = "checkListBoxSelectIP";
            this.checkListBoxSelectIP.Size = new System.Drawing.Size(272, 58);
            this.checkListBoxSelectIP.TabIndex = 9;
            this.toolTipNIC.SetToolTip(this.checkListBoxSelectIP, "Select a Network Interface Card (NIC) to search for devices.\r\n" + "\r\n" + "Right-click to refresh available networks.");
            this.checkListBoxSelectIP.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkListBoxSelectIP_ItemCheck);
            // 
            // contextMenuStripNIC
            // 
            this.contextMenuStripNIC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem1});
            this.contextMenuStripNIC.Name = "contextMenuStripNIC";
            this.contextMenuStripNIC.Size = new System.Drawing.Size(114, 26);
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(113, 22);
            this.refreshToolStripMenuItem1.Text = "Refresh";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.OnRefreshNICList);
            // 
            // textBox_IncIP
            // 
            this.textBox_IncIP.Location = new System.Drawing.Point(198, 24);
            this.textBox_IncIP.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.textBox_IncIP.Name = "textBox_IncIP";
            this.textBox_IncIP.Size = new System.Drawing.Size(137, 23);
            this.textBox_IncIP.TabIndex = 5;
            // 
            // btn_IncrementIP
            // 
            this.btn_IncrementIP.FlatStyle = FlatStyle.System;
            this.btn_IncrementIP.ForeColor = System.Drawing.Color.Black;
            this.btn_IncrementIP.Location = new System.Drawing.Point(102, 20);
            this.btn_IncrementIP.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_IncrementIP.Name = "btn_IncrementIP";
            this.btn_IncrementIP.Size = new System.Drawing.Size(88, 27);
            this.btn_IncrementIP.TabIndex = 4;
            this.btn_IncrementIP.Text = "IP Increment";
            this.btn_IncrementIP.UseVisualStyleBackColor = true;
            this.btn_IncrementIP.Click += new System.EventHandler(this.btn_IncrementIP_Click);
            // 
            // treeView
            // 
            this.treeView.Location = new System.Drawing.Point(0, 186);
            this.treeView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(286, 425);
            this.treeView.TabIndex = 11;
            this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseDoubleClick);
            // 
            // groupBoxUpdate
            // 
            this.groupBoxUpdate.Controls.Add(this.btn_AppBackup);
            this.groupBoxUpdate.Controls.Add(this.btn_Update);
            this.groupBoxUpdate.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxUpdate.Location = new System.Drawing.Point(662, 119);
            this.groupBoxUpdate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxUpdate.Name = "groupBoxUpdate";
            this.groupBoxUpdate.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxUpdate.Size = new System.Drawing.Size(196, 53);
            this.groupBoxUpdate.TabIndex = 14;
            this.groupBoxUpdate.TabStop = false;
            this.groupBoxUpdate.Text = "Update and Backup";
            // 
            // btn_AppBackup
            // 
            this.btn_AppBackup.FlatStyle = FlatStyle.System;
            this.btn_AppBackup.ForeColor = System.Drawing.Color.Black;
            this.btn_AppBackup.Location = new System.Drawing.Point(102, 20);
            this.btn_AppBackup.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_AppBackup.Name = "btn_AppBackup";
            this.btn_AppBackup.Size = new System.Drawing.Size(88, 27);
            this.btn_AppBackup.TabIndex = 18;
            this.btn_AppBackup.Text = "App Backup";
            this.btn_AppBackup.UseVisualStyleBackColor = true;
            this.btn_AppBackup.Click += new System.EventHandler(this.btn_AppBackup_Click);
            // 
            // btn_Update
            // 
            this.btn_Update.FlatStyle = FlatStyle.System;
            this.btn_Update.ForeColor = System.Drawing.Color.Black;
            this.btn_Update.Location = new System.Drawing.Point(7, 20);
            this.btn_Update.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Size = new System.Drawing.Size(88, 27);
            this.btn_Update.TabIndex = 17;
            this.btn_Update.Text = "Update";
            this.btn_Update.UseVisualStyleBackColor = true;
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // groupBoxConfig
            // 
            this.groupBoxConfig.Controls.Add(this.btn_SetNewIP);
            this.groupBoxConfig.Controls.Add(this.btn_IncrementIP);
            this.groupBoxConfig.Controls.Add(this.textBox_IncIP);
            this.groupBoxConfig.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxConfig.Location = new System.Drawing.Point(309, 119);
            this.groupBoxConfig.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxConfig.Name = "groupBoxConfig";
            this.groupBoxConfig.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxConfig.Size = new System.Drawing.Size(345, 53);
            this.groupBoxConfig.TabIndex = 13;
            this.groupBoxConfig.TabStop = false;
            this.groupBoxConfig.Text = "Configuration";
            // 
            // btn_Ident
            // 
            this.btn_Ident.FlatStyle = FlatStyle.System;
            this.btn_Ident.ForeColor = System.Drawing.Color.Black;
            this.btn_Ident.Location = new System.Drawing.Point(191, 20);
            this.btn_Ident.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_Ident.Name = "btn_Ident";
            this.btn_Ident.Size = new System.Drawing.Size(88, 27);
            this.btn_Ident.TabIndex = 2;
            this.btn_Ident.Text = "Identify";
            this.btn_Ident.UseVisualStyleBackColor = true;
            this.btn_Ident.Click += new System.EventHandler(this.btn_Ident_Click);
            // 
            // btn_SearchXENAX
            // 
            this.btn_SearchXENAX.FlatStyle = FlatStyle.System;
            this.btn_SearchXENAX.ForeColor = System.Drawing.Color.Black;
            this.btn_SearchXENAX.Location = new System.Drawing.Point(7, 20);
            this.btn_SearchXENAX.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_SearchXENAX.Name = "btn_SearchXENAX";
            this.btn_SearchXENAX.Size = new System.Drawing.Size(88, 27);
            this.btn_SearchXENAX.TabIndex = 1;
            this.btn_SearchXENAX.Text = "Search";
            this.btn_SearchXENAX.UseVisualStyleBackColor = true;
            this.btn_SearchXENAX.Click += new System.EventHandler(this.btn_SearchXENAX_Click);
            // 
            // groupBoxSearchIdent
            // 
            this.groupBoxSearchIdent.Controls.Add(this.btn_AddDevice);
            this.groupBoxSearchIdent.Controls.Add(this.btn_SearchXENAX);
            this.groupBoxSearchIdent.Controls.Add(this.btn_Ident);
            this.groupBoxSearchIdent.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxSearchIdent.Location = new System.Drawing.Point(0, 119);
            this.groupBoxSearchIdent.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxSearchIdent.Name = "groupBoxSearchIdent";
            this.groupBoxSearchIdent.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxSearchIdent.Size = new System.Drawing.Size(287, 53);
            this.groupBoxSearchIdent.TabIndex = 12;
            this.groupBoxSearchIdent.TabStop = false;
            this.groupBoxSearchIdent.Text = "Connectivity";
            // 
            // btn_AddDevice
            // 
            this.btn_AddDevice.FlatStyle = FlatStyle.System;
            this.btn_AddDevice.ForeColor = System.Drawing.Color.Black;
            this.btn_AddDevice.Location = new System.Drawing.Point(99, 20);
            this.btn_AddDevice.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_AddDevice.Name = "btn_AddDevice";
            this.btn_AddDevice.Size = new System.Drawing.Size(88, 27);
            this.btn_AddDevice.TabIndex = 3;
            this.btn_AddDevice.Text = "Add Device";
            this.btn_AddDevice.UseVisualStyleBackColor = true;
            this.btn_AddDevice.Click += new System.EventHandler(this.btn_AddDevice_Click);
            // 
            // groupBoxSelectNIC
            // 
            this.groupBoxSelectNIC.Controls.Add(this.checkListBoxSelectIP);
            this.groupBoxSelectNIC.ForeColor = System.Drawing.Color.Orange;
            this.groupBoxSelectNIC.Location = new System.Drawing.Point(0, 618);
            this.groupBoxSelectNIC.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxSelectNIC.Name = "groupBoxSelectNIC";
            this.groupBoxSelectNIC.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.groupBoxSelectNIC.Size = new System.Drawing.Size(287, 87);
            this.groupBoxSelectNIC.TabIndex = 0;
            this.groupBoxSelectNIC.TabStop = false;
            this.groupBoxSelectNIC.Text = "Network Interface Card";
            // 
            // processStartupdate
            // 
            this.processStartupdate.EnableRaisingEvents = true;
            this.processStartupdate.StartInfo.Domain = "";
            this.processStartupdate.StartInfo.LoadUserProfile = false;
            this.processStartupdate.StartInfo.Password = null;
            this.processStartupdate.StartInfo.StandardErrorEncoding = null;
            this.processStartupdate.StartInfo.StandardOutputEncoding = null;
            this.processStartupdate.StartInfo.UserName = "";
            this.processStartupdate.SynchronizingObject = this;
            // 
            // richTextBoxErrorDetail
            // 
            this.richTextBoxErrorDetail.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxErrorDetail.Location = new System.Drawing.Point(309, 638);
            this.richTextBoxErrorDetail.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.richTextBoxErrorDetail.Name = "richTextBoxErrorDetail";
            this.richTextBoxErrorDetail.ReadOnly = true;
            this.richTextBoxErrorDetail.Size = new System.Drawing.Size(958, 100);
            this.richTextBoxErrorDetail.TabIndex = 17;
            this.richTextBoxErrorDetail.Text = "";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.ContextMenuStrip = this.contextMenuStripGridView;
            this.dataGridView.Dock = DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(960, 426);
            this.dataGridView.TabIndex = 8;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEnter);
            this.dataGridView.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellMouseEnter);
            this.dataGridView.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellMouseLeave);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView_CurrentCellDirtyStateChanged);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RowEnter);
            // 
            // contextMenuStripGridView
            // 
            this.contextMenuStripGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.restartToolStripMenuItem,
            this.selectToolStripMenuItem});
            this.contextMenuStripGridView.Name = "contextMenuStripGridView";
            this.contextMenuStripGridView.Size = new System.Drawing.Size(118, 92);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thisToolStripMenuItem,
            this.highlightedToolStripMenuItem,
            this.allToolStripMenuItem,
            this.selectedToolStripMenuItem,
            this.sameTypeToolStripMenuItem});
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            // 
            // thisToolStripMenuItem
            // 
            this.thisToolStripMenuItem.Name = "thisToolStripMenuItem";
            this.thisToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.thisToolStripMenuItem.Text = "This";
            this.thisToolStripMenuItem.Click += new System.EventHandler(this.thisToolStripMenuItem_Click);
            // 
            // highlightedToolStripMenuItem
            // 
            this.highlightedToolStripMenuItem.Name = "highlightedToolStripMenuItem";
            this.highlightedToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.highlightedToolStripMenuItem.Text = "Highlighted";
            this.highlightedToolStripMenuItem.Click += new System.EventHandler(this.highlightedToolStripMenuItem_Click);
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.allToolStripMenuItem.Text = "All";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // selectedToolStripMenuItem
            // 
            this.selectedToolStripMenuItem.Name = "selectedToolStripMenuItem";
            this.selectedToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.selectedToolStripMenuItem.Text = "Selected";
            this.selectedToolStripMenuItem.Click += new System.EventHandler(this.selectedToolStripMenuItem_Click);
            // 
            // sameTypeToolStripMenuItem
            // 
            this.sameTypeToolStripMenuItem.Name = "sameTypeToolStripMenuItem";
            this.sameTypeToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.sameTypeToolStripMenuItem.Text = "Same Type";
            this.sameTypeToolStripMenuItem.Click += new System.EventHandler(this.sameTypeToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thisToolStripMenuItem1,
            this.highlightedToolStripMenuItem1,
            this.allToolStripMenuItem1,
            this.selectedToolStripMenuItem1,
            this.allButThisToolStripMenuItem,
            this.allButSelectedToolStripMenuItem1,
            this.sameTypeToolStripMenuItem1});
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            // 
            // thisToolStripMenuItem1
            // 
            this.thisToolStripMenuItem1.Name = "thisToolStripMenuItem1";
            this.thisToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.thisToolStripMenuItem1.Text = "This";
            this.thisToolStripMenuItem1.Click += new System.EventHandler(this.thisToolStripMenuItem_Click);
            // 
            // highlightedToolStripMenuItem1
            // 
            this.highlightedToolStripMenuItem1.Name = "highlightedToolStripMenuItem1";
            this.highlightedToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.highlightedToolStripMenuItem1.Text = "Highlighted";
            this.highlightedToolStripMenuItem1.Click += new System.EventHandler(this.highlightedToolStripMenuItem_Click);
            // 
            // allToolStripMenuItem1
            // 
            this.allToolStripMenuItem1.Name = "allToolStripMenuItem1";
            this.allToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.allToolStripMenuItem1.Text = "All";
            this.allToolStripMenuItem1.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // selectedToolStripMenuItem1
            // 
            this.selectedToolStripMenuItem1.Name = "selectedToolStripMenuItem1";
            this.selectedToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.selectedToolStripMenuItem1.Text = "Selected";
            this.selectedToolStripMenuItem1.Click += new System.EventHandler(this.selectedToolStripMenuItem_Click);
            // 
            // allButThisToolStripMenuItem
            // 
            this.allButThisToolStripMenuItem.Name = "allButThisToolStripMenuItem";
            this.allButThisToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.allButThisToolStripMenuItem.Text = "All But This";
            this.allButThisToolStripMenuItem.Click += new System.EventHandler(this.allButThisToolStripMenuItem_Click);
            // 
            // allButSelectedToolStripMenuItem1
            // 
            this.allButSelectedToolStripMenuItem1.Name = "allButSelectedToolStripMenuItem1";
            this.allButSelectedToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.allButSelectedToolStripMenuItem1.Text = "All But Selected";
            this.allButSelectedToolStripMenuItem1.Click += new System.EventHandler(this.allButSelectedToolStripMenuItem_Click);
            // 
            // sameTypeToolStripMenuItem1
            // 
            this.sameTypeToolStripMenuItem1.Name = "sameTypeToolStripMenuItem1";
            this.sameTypeToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.sameTypeToolStripMenuItem1.Text = "Same Type";
            this.sameTypeToolStripMenuItem1.Click += new System.EventHandler(this.sameTypeToolStripMenuItem_Click);
            // 
            // restartToolStripMenuItem
            // 
            this.restartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thisToolStripMenuItem2,
            this.highlightedToolStripMenuItem2,
            this.allToolStripMenuItem2,
            this.selectedToolStripMenuItem2,
            this.sameTypeToolStripMenuItem2});
            this.restartToolStripMenuItem.Name = "restartToolStripMenuItem";
            this.restartToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.restartToolStripMenuItem.Text = "Reboot";
            // 
            // thisToolStripMenuItem2
            // 
            this.thisToolStripMenuItem2.Name = "thisToolStripMenuItem2";
            this.thisToolStripMenuItem2.Size = new System.Drawing.Size(137, 22);
            this.thisToolStripMenuItem2.Text = "This";
            this.thisToolStripMenuItem2.Click += new System.EventHandler(this.thisToolStripMenuItem_Click);
            // 
            // highlightedToolStripMenuItem2
            // 
            this.highlightedToolStripMenuItem2.Name = "highlightedToolStripMenuItem2";
            this.highlightedToolStripMenuItem2.Size = new System.Drawing.Size(137, 22);
            this.highlightedToolStripMenuItem2.Text = "Highlighted";
            this.highlightedToolStripMenuItem2.Click += new System.EventHandler(this.highlightedToolStripMenuItem_Click);
            // 
            // allToolStripMenuItem2
            // 
            this.allToolStripMenuItem2.Name = "allToolStripMenuItem2";
            this.allToolStripMenuItem2.Size = new System.Drawing.Size(137, 22);
            this.allToolStripMenuItem2.Text = "All";
            this.allToolStripMenuItem2.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // selectedToolStripMenuItem2
            // 
            this.selectedToolStripMenuItem2.Name = "selectedToolStripMenuItem2";
            this.selectedToolStripMenuItem2.Size = new System.Drawing.Size(137, 22);
            this.selectedToolStripMenuItem2.Text = "Selected";
            this.selectedToolStripMenuItem2.Click += new System.EventHandler(this.selectedToolStripMenuItem_Click);
            // 
            // sameTypeToolStripMenuItem2
            // 
            this.sameTypeToolStripMenuItem2.Name = "sameTypeToolStripMenuItem2";
            this.sameTypeToolStripMenuItem2.Size = new System.Drawing.Size(137, 22);
            this.sameTypeToolStripMenuItem2.Text = "Same Type";
            this.sameTypeToolStripMenuItem2.Click += new System.EventHandler(this.sameTypeToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thisToolStripMenuItem3,
            this.highlightedToolStripMenuItem3,
            this.allToolStripMenuItem3,
            this.allButThisToolStripMenuItem1,
            this.allButSelectedToolStripMenuItem,
            this.sameTypeToolStripMenuItem3});
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.selectToolStripMenuItem.Text = "Select";
            // 
            // thisToolStripMenuItem3
            // 
            this.thisToolStripMenuItem3.Name = "thisToolStripMenuItem3";
            this.thisToolStripMenuItem3.Size = new System.Drawing.Size(156, 22);
            this.thisToolStripMenuItem3.Text = "This";
            this.thisToolStripMenuItem3.Click += new System.EventHandler(this.thisToolStripMenuItem_Click);
            // 
            // highlightedToolStripMenuItem3
            // 
            this.highlightedToolStripMenuItem3.Name = "highlightedToolStripMenuItem3";
            this.highlightedToolStripMenuItem3.Size = new System.Drawing.Size(156, 22);
            this.highlightedToolStripMenuItem3.Text = "Highlighted";
            this.highlightedToolStripMenuItem3.Click += new System.EventHandler(this.highlightedToolStripMenuItem_Click);
            // 
            // allToolStripMenuItem3
            // 
            this.allToolStripMenuItem3.Name = "allToolStripMenuItem3";
            this.allToolStripMenuItem3.Size = new System.Drawing.Size(156, 22);
            this.allToolStripMenuItem3.Text = "All";
            this.allToolStripMenuItem3.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // allButThisToolStripMenuItem1
            // 
            this.allButThisToolStripMenuItem1.Name = "allButThisToolStripMenuItem1";
            this.allButThisToolStripMenuItem1.Size = new System.Drawing.Size(156, 22);
            this.allButThisToolStripMenuItem1.Text = "All But This";
            this.allButThisToolStripMenuItem1.Click += new System.EventHandler(this.allButThisToolStripMenuItem_Click);
            // 
            // allButSelectedToolStripMenuItem
            // 
            this.allButSelectedToolStripMenuItem.Name = "allButSelectedToolStripMenuItem";
            this.allButSelectedToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.allButSelectedToolStripMenuItem.Text = "All But Selected";
            this.allButSelectedToolStripMenuItem.Click += new System.EventHandler(this.allButSelectedToolStripMenuItem_Click);
            // 
            // sameTypeToolStripMenuItem3
            // 
            this.sameTypeToolStripMenuItem3.Name = "sameTypeToolStripMenuItem3";
            this.sameTypeToolStripMenuItem3.Size = new System.Drawing.Size(156, 22);
            this.sameTypeToolStripMenuItem3.Text = "Same Type";
            this.sameTypeToolStripMenuItem3.Click += new System.EventHandler(this.sameTypeToolStripMenuItem_Click);
            // 
            // panelDataGridView
            // 
            this.panelDataGridView.Controls.Add(this.dataGridView);
            this.panelDataGridView.Location = new System.Drawing.Point(309, 186);
            this.panelDataGridView.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelDataGridView.Name = "panelDataGridView";
            this.panelDataGridView.Size = new System.Drawing.Size(960, 426);
            this.panelDataGridView.TabIndex = 19;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.pictureBoxLogo.Image = global::XENAX_Ethernet_Installer.Properties.Resources.Teldedex_Science_Logo;
            this.pictureBoxLogo.Location = new System.Drawing.Point(0, 2);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(542, 97);
            this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // contextMenuStripMain
            // 
            this.contextMenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configureToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.contextMenuStripMain.Name = "contextMenuStripMain";
            this.contextMenuStripMain.Size = new System.Drawing.Size(137, 48);
            // 
            // configureToolStripMenuItem
            // 
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.configureToolStripMenuItem.Text = "Configure...";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // toolTipNIC
            // 
            this.toolTipNIC.AutoPopDelay = 10000;
            this.toolTipNIC.InitialDelay = 500;
            this.toolTipNIC.ReshowDelay = 100;
            // 
            // hamburgerButtonMainMenu
            // 
            this.hamburgerButtonMainMenu.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.hamburgerButtonMainMenu.Location = new System.Drawing.Point(1247, 14);
            this.hamburgerButtonMainMenu.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.hamburgerButtonMainMenu.Name = "hamburgerButtonMainMenu";
            this.hamburgerButtonMainMenu.Size = new System.Drawing.Size(23, 22);
            this.hamburgerButtonMainMenu.TabIndex = 20;
            this.hamburgerButtonMainMenu.Click += new System.EventHandler(this.hamburgerButtonMainMenu_Click);
            // 
            // MelraZo_App
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
            this.ClientSize = new System.Drawing.Size(1284, 752);
            this.Controls.Add(this.hamburgerButtonMainMenu);
            this.Controls.Add(this.panelDataGridView);
            this.Controls.Add(this.richTextBoxErrorDetail);
            this.Controls.Add(this.groupBoxSelectNIC);
            this.Controls.Add(this.groupBoxSearchIdent);
            this.Controls.Add(this.groupBoxConfig);
            this.Controls.Add(this.groupBoxUpdate);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.pictureBoxLogo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.Name = "MelraZo_App";
            this.Text = "PELVELIA Ethernet Installer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XENAX_Ethernet_Installer_FormClosing);
            this.Load += new System.EventHandler(this.XENAX_Ethernet_Installer_Load);
            this.contextMenuStripNIC.ResumeLayout(false);
            this.groupBoxUpdate.ResumeLayout(false);
            this.groupBoxConfig.ResumeLayout(false);
            this.groupBoxConfig.PerformLayout();
            this.groupBoxSearchIdent.ResumeLayout(false);
            this.groupBoxSelectNIC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.contextMenuStripGridView.ResumeLayout(false);
            this.panelDataGridView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.contextMenuStripMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSearch;
        private System.Windows.Forms.Button btn_SetNewIP;
        private System.ComponentModel.BackgroundWorker backgroundWorkerSetIP;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.CheckedListBox checkListBoxSelectIP;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNIC;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem1;
        private System.Windows.Forms.TextBox textBox_IncIP;
        private System.Windows.Forms.Button btn_IncrementIP;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.GroupBox groupBoxUpdate;
        private System.Windows.Forms.Button btn_AppBackup;
        private System.Windows.Forms.Button btn_Update;
        private System.Windows.Forms.GroupBox groupBoxConfig;
        private System.Windows.Forms.Button btn_Ident;
        private System.Windows.Forms.Button btn_SearchXENAX;
        private System.Windows.Forms.GroupBox groupBoxSearchIdent;
        private System.Windows.Forms.Button btn_AddDevice;
        private System.Windows.Forms.GroupBox groupBoxSelectNIC;
        private System.Diagnostics.Process processStartupdate;
        private System.Windows.Forms.RichTextBox richTextBoxErrorDetail;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGridView;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem highlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sameTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thisToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem highlightedToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem selectedToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem allButThisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allButSelectedToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sameTypeToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem restartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thisToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem highlightedToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem selectedToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem sameTypeToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thisToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem highlightedToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem allButThisToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem allButSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sameTypeToolStripMenuItem3;
        private System.Windows.Forms.Panel panelDataGridView;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripMain;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTipNIC;
        private MelraZo.GUI.HamburgerButton hamburgerButtonMainMenu;

        // the grid's columns, set up by initDataGridView
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeBox = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn Namen = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn IpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn MACAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn NewIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn SubNetMask = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
        private System.Windows.Forms.DataGridViewTextBoxColumn Progress = new System.Windows.Forms.DataGridViewTextBoxColumn();
    }
}
