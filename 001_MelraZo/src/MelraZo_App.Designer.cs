namespace MelraZo
{
    public partial class MelraZo_App
    {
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
        private System.Windows.Forms.ToolStripMenuItem sameTypeToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem allButSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sameTypeToolStripMenuItem4;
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
