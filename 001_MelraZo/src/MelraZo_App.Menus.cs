/*
 * Context-menu handlers that pick a subset of the rows in listXenax and pass it to Refresh,
 * Remove, Reboot or Select. The action is taken from the text of the clicked item's parent menu.
 * Each subset handler raises blockRowEnter while it runs so the grid's RowEnter handling is held
 * off, then redraws the grid, sorts it by the IpAddress column and restores the flag's earlier
 * value. Other handlers open the main menu at the cursor and show the configuration or about
 * dialog.
 */
using MelraZo.GUI;
using System.ComponentModel;
using XENAX_Ethernet_Installer;


namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        private void allButThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The earlier value is kept rather than reset to false, so a caller that had already
            // blocked RowEnter stays blocked afterwards.
            bool oldBlockRow = blockRowEnter;
            blockRowEnter = true;  // stop calling back on dataGridView.RowEnter
            // ToList fixes the set of rows before any action runs, so the action works on a
            // snapshot rather than a live query over listXenax.
            List<XenaxData> rows = listXenax.Where(row => row != rowUnderMouse).ToList();
            // One handler serves several submenus: a click on this item under the "Remove" menu
            // yields "Remove". Text that matches no case runs no action, but the grid is still
            // refreshed and sorted.
            string s = ((ToolStripMenuItem)sender).OwnerItem.Text;
            switch (s)
            {
                case "Remove":
                    Remove(rows);
                    break;
                case "Select":
                    Select(rows);
                    break;
            }
            dataGridView.Refresh();
            dataGridView.Sort(this.IpAddress, ListSortDirection.Ascending);
            blockRowEnter = oldBlockRow;
        }
        private void selectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool oldBlockRow = blockRowEnter;
            blockRowEnter = true;  // stop calling back on dataGridView.RowEnter
            // Only rows whose Select flag is set; with none selected, the chosen action receives
            // an empty list.
            List<XenaxData> rows = listXenax.Where(row => row.Select).ToList();
            string s = ((ToolStripMenuItem)sender).OwnerItem.Text;
            switch (s)
            {
                case "Refresh":
                    Refresh(rows);
                    break;
                case "Remove":
                    Remove(rows);
                    break;
                case "Reboot":
                    Reboot(rows);
                    break;
            }
            dataGridView.Refresh();
            dataGridView.Sort(this.IpAddress, ListSortDirection.Ascending);
            blockRowEnter = oldBlockRow;
        }
        private void sameTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool oldBlockRow = blockRowEnter;
            blockRowEnter = true;  // stop calling back on dataGridView.RowEnter
            // Matches on the Type of the row under the mouse, so that row is itself included.
            List<XenaxData> rows = listXenax.Where(row => row.Type == rowUnderMouse.Type).ToList();
            string s = ((ToolStripMenuItem)sender).OwnerItem.Text;
            switch (s)
            {
                case "Refresh":
                    Refresh(rows);
                    break;
                case "Remove":
                    Remove(rows);
                    break;
                case "Reboot":
                    Reboot(rows);
                    break;
                case "Select":
                    Select(rows);
                    break;
            }
            dataGridView.Refresh();
            dataGridView.Sort(this.IpAddress, ListSortDirection.Ascending);
            blockRowEnter = oldBlockRow;
        }
        private void allButSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool oldBlockRow = blockRowEnter;
            blockRowEnter = true;  // stop calling back on dataGridView.RowEnter
            // The complement of the selected-rows handler, and like "all but this" it offers only
            // Remove and Select.
            List<XenaxData> rows = listXenax.Where(row => row.Select == false).ToList();
            string s = ((ToolStripMenuItem)sender).OwnerItem.Text;
            switch (s)
            {
                case "Remove":
                    Remove(rows);
                    break;
                case "Select":
                    Select(rows);
                    break;
            }
            dataGridView.Refresh();
            dataGridView.Sort(this.IpAddress, ListSortDirection.Ascending);
            blockRowEnter = oldBlockRow;
        }
        private void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        private void hamburgerButtonMainMenu_Click(object sender, EventArgs e)
        {
            // The menu opens only while the button is enabled.
            if (hamburgerButtonMainMenu.Enabled)
            {
                contextMenuStripMain.Show(Cursor.Position);
            }
        }
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string clicked = ((ToolStripMenuItem)sender).Text;
            // The dialog is chosen by the item's visible text, so renaming a menu item breaks this
            // match.
            if (clicked == "Configure...")
            {
                Configure_Ethernet_Installer f = new Configure_Ethernet_Installer();
                f.ShowDialog();
                f.Dispose();
                // Called only after the dialog has closed and been disposed, so the timeouts are
                // set again after configuring.
                setTimeouts();
            }
            else if (clicked == "About...")
            {
                About_Form f = new About_Form();
                f.ShowDialog();
                f.Dispose();
            }

        }
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
    }
}
