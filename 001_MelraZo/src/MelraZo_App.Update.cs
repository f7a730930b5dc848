/*
 * Runs controller updates and application backups from the grid. The Update button gathers the
 * target rows, asks a dialog for the items to send, and starts one background task per row. Each
 * task sends the chosen items one after another in the order of updateOrder, through runUpdate and
 * runTransfer. runTransfer blocks its worker thread on the item's AutoResetEvent until the
 * transfer reports that it finished or failed, and it pushes each change of row state to the grid
 * through Invoke. The backup button reads the application back from a controller, and saveBackup
 * then stores it on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TransferXENAXData;
using TransferXENAXData.Data;
using XENAX_Ethernet_Installer;

namespace MelraZo
{
    public partial class MelraZo_App : Form
    {
        /// <summary>The order in which the chosen items are sent to a controller.</summary>
        private static readonly UpdateTypes[] updateOrder =
        {
            UpdateTypes.Firmware, UpdateTypes.BusModule, UpdateTypes.FirmwareSMU, UpdateTypes.FirmwareSIG,
            UpdateTypes.FirmwareCOP, UpdateTypes.WebMotion, UpdateTypes.UpdateGUI, UpdateTypes.Applications
        };

        /// <summary>
        /// The targets are the checked rows, or the current row when none are checked. Rows that
        /// are NotReachable or Offline are dropped, and if none remain the click does nothing.
        /// </summary>
        private void btn_Update_Click(object sender, EventArgs e)
        {
            List<XenaxData> rows = listXenax.Where(r => r.Select).ToList();
            if (rows.Count == 0 && dataGridView.CurrentRow != null)
                rows.Add((XenaxData)dataGridView.CurrentRow.DataBoundItem);
            rows = rows.Where(r => r.State != XenaxData.XenaxState.NotReachable && r.State != XenaxData.XenaxState.Offline).ToList();
            if (rows.Count == 0)
                return;
            // One row gets Update_Dialogue built for that row, and several rows get the
            // applications dialog. Either way the choice comes back as the UpdateTypes flags in
            // dialog.Updates.
            IController_Update dialog = rows.Count == 1 ? new Update_Dialogue(rows[0]) : new Update_Applications_Dialogue();
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            UpdateTypes updates = dialog.Updates;
            // Each row has its own task, so rows update in parallel while the items of one row run
            // in sequence. Each lambda captures its own row, because a foreach variable is fresh
            // on every pass.
            foreach (XenaxData row in rows)
                Task.Factory.StartNew(() => runUpdates(row, updates));
        }

        /// <summary>Sends each chosen item to one controller in the fixed order; stops at the first failure.</summary>
        private void runUpdates(XenaxData row, UpdateTypes updates)
        {
            // Order comes from updateOrder, not from the flag values. For Applications | Firmware,
            // chosen is [Firmware, Applications], and only Applications gets lastUpdate = true.
            UpdateTypes[] chosen = updateOrder.Where(u => updates.HasFlag(u)).ToArray();
            for (int i = 0; i < chosen.Length; i++)
            {
                // fileName holds one inner list, which runUpdate reads as fileName[0].
                loadDataStartObj startObj = new loadDataStartObj
                {
                    row = row,
                    upType = chosen[i],
                    lastUpdate = i == chosen.Length - 1,
                    transFinishEv = new AutoResetEvent(false),
                    fileName = new List<List<string>> { updateFiles(row, chosen[i]) }
                };
                // The first failed item ends the run, and later items are not attempted.
                if (!runUpdate(startObj))
                    return;
            }
        }

        /// <summary>The files an item sends to a controller of this type, as the update dialogs stored them.</summary>
        private static List<string> updateFiles(XenaxData row, UpdateTypes upType)
        {
            // A row's Type string picks the file, and IsXPort is checked before it. For Firmware,
            // a non-XPort row of type "Xvi75V8S" gets FirmwareXvi75S, and any type other than
            // "Xvi48V8" or "Xvi75V8S" gets FirmwareTx36V5.
            switch (upType)
            {
                case UpdateTypes.Firmware:
                    return new List<string> { row.IsXPort ? InstallerPersistentSettings.FirmwareXvi75 : row.Type == "Xvi48V8" ? InstallerPersistentSettings.FirmwareXvi48 : row.Type == "Xvi75V8S" ? InstallerPersistentSettings.FirmwareXvi75S : InstallerPersistentSettings.FirmwareTx36V5 };
                case UpdateTypes.WebMotion:
                    return new List<string> { row.IsXPort ? InstallerPersistentSettings.WebMotion75 : row.Type == "Xvi48V8" ? InstallerPersistentSettings.WebMotion48 : InstallerPersistentSettings.WebMotion75S };
                case UpdateTypes.UpdateGUI:
                    return new List<string> { row.Type == "Xvi48V8" ? InstallerPersistentSettings.WebMotionBoot48 : InstallerPersistentSettings.WebMotionBoot75S };
                case UpdateTypes.BusModule:
                    return new List<string> { InstallerPersistentSettings.Busmodule };
                case UpdateTypes.FirmwareSMU:
                    return new List<string> { InstallerPersistentSettings.FirmwareSMU };
                case UpdateTypes.FirmwareSIG:
                    return new List<string> { InstallerPersistentSettings.FirmwareSignateq };
                case UpdateTypes.FirmwareCOP:
                    return new List<string> { InstallerPersistentSettings.FirmwareCoProcessor };
                default:
                    // Applications, and any other flag, ends up here. A null list becomes empty,
                    // so runUpdate sends nothing and reports success.
                    return InstallerPersistentSettings.UpdateApplications ?? new List<string>();
            }
        }

        /// <summary>
        /// Picks the transfer for one item and returns whether it succeeded. The endpoint is the
        /// row's address with its SocketPort.
        /// </summary>
        private bool runUpdate(loadDataStartObj startObj)
        {
            XenaxData row = startObj.row;
            IPEndPoint endPoint = new IPEndPoint(row.IpEndpoint.Address, row.SocketPort);
            try
            {
                switch (startObj.upType)
                {
                    // The outcome is read from the row state that updateWebMotion leaves behind.
                    case UpdateTypes.WebMotion when row.IsXPort:
                        updateWebMotion(startObj);
                        return row.State == XenaxData.XenaxState.WebMotionUpdateFinish;
                    case UpdateTypes.WebMotion:
                    case UpdateTypes.UpdateGUI:
                        // the .mot images go the way of the firmware, through the bootloader
                        return runTransfer(startObj, TransferFactory.LoadFirmware(endPoint), File.ReadAllLines(startObj.fileName[0][0]).ToList(),
                            XenaxData.XenaxState.WmUpdate, XenaxData.XenaxState.WebMotionUpdateFinish, XenaxData.XenaxState.ErrorWM);
                    case UpdateTypes.Applications:
                        foreach (string file in startObj.fileName[0])
                        {
                            // An Xvi48V8 is reached on port 80, with true as the second argument,
                            // and other types on the socket port. Each file gets a new transfer
                            // but reuses the same AutoResetEvent, which resets itself after each
                            // WaitOne.
                            ITransfer transfer = row.Type == "Xvi48V8" ? TransferFactory.LoadApplication(new IPEndPoint(row.IpEndpoint.Address, 80), true) : TransferFactory.LoadApplication(endPoint);
                            if (!runTransfer(startObj, transfer, loadApplication(file), XenaxData.XenaxState.ApplDownload, XenaxData.XenaxState.ApplDownloadFinish, XenaxData.XenaxState.ErrorAppl))
                                return false;
                        }
                        return true;
                    default:
                        // Firmware, BusModule, SMU and SIG each get their own loader, and every
                        // other item falls through to the coprocessor loader.
                        ITransfer image = startObj.upType == UpdateTypes.Firmware ? TransferFactory.LoadFirmware(endPoint)
                            : startObj.upType == UpdateTypes.BusModule ? TransferFactory.LoadBusmodule(endPoint)
                            : startObj.upType == UpdateTypes.FirmwareSMU ? TransferFactory.LoadSMU(endPoint)
                            : startObj.upType == UpdateTypes.FirmwareSIG ? TransferFactory.LoadSignateq(endPoint)
                            : TransferFactory.LoadCoProcessor(endPoint);
                        // Only the first file of the list is read, as lines of text.
                        return runTransfer(startObj, image, File.ReadAllLines(startObj.fileName[0][0]).ToList(),
                            XenaxData.XenaxState.FwUpdate, XenaxData.XenaxState.FwUpdateFinish, XenaxData.XenaxState.ErrorFW);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                // A missing or unreadable file lands here, and so does the IOException from
                // loadApplication. Applications is marked ErrorAppl, and every other item,
                // WebMotion and UpdateGUI included, is marked ErrorFW.
                showUpdateError(row, ex.Message, startObj.upType == UpdateTypes.Applications ? XenaxData.XenaxState.ErrorAppl : XenaxData.XenaxState.ErrorFW);
                return false;
            }
        }

        /// <summary>An application file as the lines it holds, in any format; a file without any fails instead of an empty LAPP.</summary>
        private static XenaxApplication loadApplication(string file)
        {
            XenaxApplication application = new XenaxApplication();
            // A false from Load becomes an IOException, which runUpdate catches and reports.
            if (!application.Load(file))
                throw new IOException("No application to send in " + file);
            return application;
        }

        /// <summary>Runs one transfer for a row and waits for its end; the row shows state and progress.</summary>
        private bool runTransfer(loadDataStartObj startObj, ITransfer transfer, object data, XenaxData.XenaxState running, XenaxData.XenaxState done, XenaxData.XenaxState failed)
        {
            XenaxData row = startObj.row;
            bool success = false;
            // Tells the transfer whether the controller already sits in its bootloader, judged by
            // the row state.
            transfer.AlreadyInBootloader = row.State == XenaxData.XenaxState.OnlineBootloader;
            transfer.UserContext = startObj;
            // Progress is written from the transfer's callback thread.
            transfer.OnProgress += (t, progress) => row.Progress = progress.Percent;
            transfer.OnFinished += t => { success = true; startObj.transFinishEv.Set(); };
            // An error also sets the event, so the waiting thread wakes with success still false.
            transfer.OnError += (t, error) => { showUpdateError(row, error.ToString(), failed); startObj.transFinishEv.Set(); };
            row.Progress = 0;
            row.State = running;
            // Invoke runs updateTableStatus on the UI thread and waits for it to finish.
            dataGridView.Invoke(new updateTableStatusCallback(updateTableStatus), row);
            transfer.Start(data);
            // Blocks this worker until OnFinished or OnError sets the event.
            startObj.transFinishEv.WaitOne();
            // The done state is set only on success. On failure, showUpdateError has already set
            // the failed state.
            if (success)
            {
                row.State = done;
                dataGridView.Invoke(new updateTableStatusCallback(updateTableStatus), row);
            }
            return success;
        }

        /// <summary>
        /// Sets the failed state on the calling thread, then marshals the grid refresh and the
        /// error text to the UI thread.
        /// </summary>
        private void showUpdateError(XenaxData row, string reason, XenaxData.XenaxState failed)
        {
            row.State = failed;
            this.Invoke((MethodInvoker)(() =>
            {
                updateTableStatus(row);
                richTextBoxErrorDetail.Visible = true;
                richTextBoxErrorDetail.AppendText(">Error: From " + row.IpAddress + ":  " + reason + Environment.NewLine);
            }));
        }

        /// <summary>Reads the application back from the selected controller and saves it where the user says.</summary>
        private void btn_AppBackup_Click(object sender, EventArgs e)
        {
            if (dataGridView.CurrentRow == null)
                return;
            XenaxData row = (XenaxData)dataGridView.CurrentRow.DataBoundItem;
            List<string> lines = new List<string>();
            // The same port rule as for sending applications: port 80 for Xvi48V8, otherwise the
            // socket port.
            ITransfer transfer = row.Type == "Xvi48V8" ? TransferFactory.GetApplication(new IPEndPoint(row.IpEndpoint.Address, 80), true)
                : TransferFactory.GetApplication(new IPEndPoint(row.IpEndpoint.Address, row.SocketPort));
            transfer.OnProgress += (t, progress) => row.Progress = progress.Percent;
            // The transfer fills lines. saveBackup is posted with BeginInvoke because it opens a
            // dialog on the UI thread.
            transfer.OnFinished += t => this.BeginInvoke((MethodInvoker)(() => saveBackup(row, lines)));
            transfer.OnError += (t, error) => showUpdateError(row, error.ToString(), XenaxData.XenaxState.Error);
            row.State = XenaxData.XenaxState.ApplBackup;
            // Called directly because the click handler already runs on the UI thread.
            updateTableStatus(row);
            transfer.Start(lines);
        }

        private void saveBackup(XenaxData row, List<string> lines)
        {
            // Parsed as legacy first. The JSON form replaces it only when the first line begins
            // with "{" and the JSON parse succeeds.
            XenaxApplication app = new LegacyApplication();
            app.parseData(lines);
            if (lines.Count > 0 && lines[0].TrimStart().StartsWith("{"))
            {
                try
                {
                    JsonApplication json = new JsonApplication();
                    // The lines are joined with "\n" so the JSON parser sees one text.
                    json.parseData(string.Join("\n", lines));
                    app = json;
                }
                catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException || ex is Newtonsoft.Json.JsonException || ex is FormatException || ex is InvalidCastException)
                {
                    // JSON not in the controller's own layout is saved as the lines it came in
                }
            }
            row.State = XenaxData.XenaxState.ApplBackupReady;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // The file filter follows the format that won.
                dialog.Filter = app.IsJsonFormat() ? "Application (*.json)|*.json" : "Application (*.txt)|*.txt";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    app.FileName = dialog.FileName;
                    // A failed Save and a cancelled dialog both end in ApplBackupNSaved.
                    row.State = app.Save() ? XenaxData.XenaxState.ApplBackupSaved : XenaxData.XenaxState.ApplBackupNSaved;
                }
                else
                {
                    row.State = XenaxData.XenaxState.ApplBackupNSaved;
                }
            }
            updateTableStatus(row);
        }
    }
}
