/*
 * Lets the user pick which update files to send to the connected device and checks the picks into
 * an UpdateTypes flag set. The constructor fills each path box from InstallerPersistentSettings
 * and, by xenax.Type, turns off the rows that device type does not use. Every Browse button shares
 * btn_Browse_Click, which uses the button's Name to set up the file dialog in initFilter and,
 * after OK, to store the chosen path in getPath. getPath writes the path both to the row's text
 * box and to a per-type slot in InstallerPersistentSettings, and the FormClosing handler copies
 * those slots into Properties.Settings and saves them. buttonUpdate_Click sets Updates and closes
 * with DialogResult.OK only when every checked row points to an existing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XENAX_Ethernet_Installer;
using Properties = XENAX_Ethernet_Installer.Properties;

namespace MelraZo
{
  public partial class Update_Dialogue : Form, IController_Update
  {
    /// <summary>
    /// Connected device; its Type string picks the enabled rows, the persistent slot a path is
    /// stored in and the settings saved on close, and IsXPort also changes filters and slots.
    /// </summary>
    private XenaxData xenax;
    /// <summary>
    /// Flags of the rows accepted by the last successful Update click; stays None until then and is
    /// reset at the start of each click.
    /// </summary>
    public UpdateTypes Updates { get; private set; }

    public Update_Dialogue(XenaxData xenax)
    {
      InitializeComponent();
      // Default used when the device reports no bus module hardware ID, so the label below stays
      // "FW Busmodule Xvi".
      string HWID = "0x0";

      this.xenax = xenax;
      Text += " " + xenax.Type;
      Updates = UpdateTypes.None;

      textBoxBusModule.Text = InstallerPersistentSettings.Busmodule;
      if (xenax.VersionInfos.versionBMHWID != null)
      {
        HWID = xenax.VersionInfos.versionBMHWID;
      }

      checkBoxBusModule.Text = "FW Busmodule Xvi";
      // TrimStart drops every leading '0', 'x' or 'X', then the rest is parsed as hex: "0x1F"
      // becomes "1F" = 31 and keeps the Xvi label, "0x20" becomes "20" = 32 and switches to MP. A
      // value that does not parse also keeps Xvi.
      if (uint.TryParse(HWID.TrimStart('0', 'x', 'X'), System.Globalization.NumberStyles.HexNumber, null, out uint hardwareID))
      {
        if (hardwareID >= 32)
          checkBoxBusModule.Text = "FW Busmodule MP";
      }

      // These three paths are shared by all device types; the cases below overwrite them with
      // "n/a" where the type has no such part.
      textBoxSMUFW.Text = InstallerPersistentSettings.FirmwareSMU;
      textBoxSIGFW.Text = InstallerPersistentSettings.FirmwareSignateq;
      textBoxCOPFW.Text = InstallerPersistentSettings.FirmwareCoProcessor;
      checkBoxFirmware.Text = "FW " + xenax.Type;
      // A type not listed here keeps every row enabled, with the firmware, WebMotion, update GUI
      // and application boxes left at the designer's "C:\\".
      switch (xenax.Type)
      {
        case ("Xvi75V8"):
          // A row is turned off in three steps: Browse disabled, AutoCheck false so clicks cannot
          // tick the box, and "n/a" as the path, which would also fail the File.Exists check on
          // Update.
          buttonUpdateGUI.Enabled = false;
          checkBoxUpdateGUI.AutoCheck = false;
          textBoxUpdateGUI.Text = "n/a";
          buttonSIGFW.Enabled = false;
          checkBoxSIGFW.AutoCheck = false;
          textBoxSIGFW.Text = "n/a";
          buttonCOPFW.Enabled = false;
          checkBoxCOPFW.AutoCheck = false;
          textBoxCOPFW.Text = "n/a";
          textBoxFirmware.Text = InstallerPersistentSettings.FirmwareXvi75;
          textBoxWebMotion.Text = InstallerPersistentSettings.WebMotion75;
          textBoxApplication.Text = InstallerPersistentSettings.Applikation75;
          break;
        case ("Xvi75V8S"):
          // The firmware version is read as "major.minor": FW1 is the major number and FW2 the
          // first two digits of the minor part. versionFW must contain a dot, since index [1] of
          // the split is read; a minor part shorter than two characters leaves FW2 at 0.
          int FW1 = 0;
          int FW2 = 0;
          int.TryParse(xenax.VersionInfos.versionFW.Split('.')[0], out FW1);
          
          if (xenax.VersionInfos.versionFW.Split('.')[1].Length >= 2)
          {
            int.TryParse(xenax.VersionInfos.versionFW.Split('.')[1].Substring(0, 2), out FW2);
          }
          // Signateq firmware is offered only from firmware 5.06 on: "5.06" gives 5 and 6 and
          // keeps the row, "5.05" gives 5 and 5 and "4.99" gives 4, both of which turn it off.
          if (FW1 < 5 || (FW1 == 5 && FW2 < 6))
          {
            buttonSIGFW.Enabled = false;
            checkBoxSIGFW.AutoCheck = false;
            textBoxSIGFW.Text = "n/a";
          }

          textBoxFirmware.Text = InstallerPersistentSettings.FirmwareXvi75S;
          textBoxWebMotion.Text = InstallerPersistentSettings.WebMotion75S;
          textBoxUpdateGUI.Text = InstallerPersistentSettings.WebMotionBoot75S;
          textBoxApplication.Text = InstallerPersistentSettings.Applikation75S;
          break;
        case ("Xvi48V8"):
          buttonSMUFW.Enabled = false;
          checkBoxSMUFW.AutoCheck = false;
          textBoxSMUFW.Text = "n/a";
          buttonSIGFW.Enabled = false;
          checkBoxSIGFW.AutoCheck = false;
          textBoxSIGFW.Text = "n/a";
          buttonCOPFW.Enabled = false;
          checkBoxCOPFW.AutoCheck = false;
          textBoxCOPFW.Text = "n/a";
          textBoxFirmware.Text = InstallerPersistentSettings.FirmwareXvi48;
          textBoxWebMotion.Text = InstallerPersistentSettings.WebMotion48;
          textBoxUpdateGUI.Text = InstallerPersistentSettings.WebMotionBoot48;
          textBoxApplication.Text = InstallerPersistentSettings.Applikation48;
          break;
        case ("Tvi36V5"):
          buttonSMUFW.Enabled = false;
          checkBoxSMUFW.AutoCheck = false;
          textBoxSMUFW.Text = "n/a";
          buttonSIGFW.Enabled = false;
          checkBoxSIGFW.AutoCheck = false;
          textBoxSIGFW.Text = "n/a";
          buttonCOPFW.Enabled = false;
          checkBoxCOPFW.AutoCheck = false;
          textBoxCOPFW.Text = "n/a";
          buttonWebMotion.Enabled = false;
          checkBoxWebMotion.AutoCheck = false;
          textBoxWebMotion.Text = "n/a";
          buttonUpdateGUI.Enabled = false;
          checkBoxUpdateGUI.AutoCheck = false;
          textBoxUpdateGUI.Text = "n/a";
          // On this type the bus module row is relabelled; its path still comes from the shared
          // Busmodule setting.
          checkBoxBusModule.Text = "FW Industrial Ethernet";
          textBoxFirmware.Text = InstallerPersistentSettings.FirmwareTx36V5;
          textBoxApplication.Text = InstallerPersistentSettings.Applikation36V5;
          break;
      }
      Refresh();
    }

    /// <summary>
    /// One handler serves all Browse buttons; getPath runs only on OK, so cancelling leaves the
    /// text box, stored path and checkbox as they were.
    /// </summary>
    private void btn_Browse_Click(object sender, EventArgs e)
    {
      Button button = sender as Button;
      OpenFileDialog fileDialog = new OpenFileDialog();

      initFilter(button, fileDialog);
      if (fileDialog.ShowDialog() == DialogResult.OK)
      {
        getPath(button, fileDialog);
      }
    }

    /// <summary>
    /// Sets the start folder from the row's current text and a file filter, keyed on the button's
    /// Name string; these strings must match the designer's Name values, or the dialog opens with
    /// no filter and its default folder.
    /// </summary>
    private void initFilter(Button sender, OpenFileDialog fileDialog)
    {
      switch (sender.Name)
      {
        case "buttonFirmware":
          fileDialog.InitialDirectory = checkForDirectory(textBoxFirmware.Text);
          fileDialog.Filter = "Firmware " + xenax.Type + " (*.mot)|*.mot";
          break;
        case "buttonWebMotion":
          fileDialog.InitialDirectory = checkForDirectory(textBoxWebMotion.Text);
          // XPort devices take .lxi WebMotion files, the others .mot.
          if (xenax.IsXPort)
            fileDialog.Filter = "WebMotion file (*.lxi)|*.lxi";
          else
            fileDialog.Filter = "WebMotion file (*.mot)|*.mot";
          break;
        case "buttonUpdateGUI":
          // The filter set on the next line is replaced by the IsXPort choice below, so this row
          // ends up with the same filters as the WebMotion row.
          fileDialog.InitialDirectory = checkForDirectory(textBoxUpdateGUI.Text);
          fileDialog.Filter = "UpdateGUI file (*.mot)|*.mot";
          if (xenax.IsXPort)
            fileDialog.Filter = "WebMotion file (*.lxi)|*.lxi";
          else
            fileDialog.Filter = "WebMotion file (*.mot)|*.mot";
          break;
        case "buttonApplication":
          fileDialog.InitialDirectory = checkForDirectory(textBoxApplication.Text);
          // Only the application row allows several files; for XPort devices no filter is set, so
          // all files are listed.
          fileDialog.Multiselect = true;
          if (!xenax.IsXPort)
            fileDialog.Filter = "Applikation file (*.txt;*.json)|*.txt;*.json";
          break;
        case "buttonBusModule":
          fileDialog.InitialDirectory = checkForDirectory(textBoxBusModule.Text);
          fileDialog.Filter = "Firmware Busmodule (*.flash)|*.flash";
          break;
        case "buttonSMUFW":
          fileDialog.InitialDirectory = checkForDirectory(textBoxSMUFW.Text);
          fileDialog.Filter = "Firmware SMU (*.smu)|*.smu";
          break;
        case "buttonSIGFW":
          fileDialog.InitialDirectory = checkForDirectory(textBoxSIGFW.Text);
          fileDialog.Filter = "Firmware SIGNATEQ (*.stq)|*.stq";
          break;
        case "buttonCOPFW":
            fileDialog.InitialDirectory = checkForDirectory(textBoxCOPFW.Text);
            fileDialog.Filter = "Firmware CoProcessor (*.cop)|*.cop";
            break;
      }
    }


    /// <summary>
    /// Copies the chosen path into the row's text box, stores it in the persistent slot for the
    /// device, and ticks the row so a freshly browsed file is selected for update.
    /// </summary>
    private void getPath(Button sender, OpenFileDialog fileDialog)
    {
      switch (sender.Name)
      {
        case "buttonFirmware":
          textBoxFirmware.Text = fileDialog.FileName;
          // IsXPort is tested first, so an XPort device always writes the Xvi75 slot whatever its
          // Type; a type matching none of the branches stores nothing persistent for this row.
          if (xenax.IsXPort)
            InstallerPersistentSettings.FirmwareXvi75 = fileDialog.FileName;
          else if (xenax.Type == "Xvi48V8")
            InstallerPersistentSettings.FirmwareXvi48 = fileDialog.FileName;
          else if (xenax.Type == "Xvi75V8S")
            InstallerPersistentSettings.FirmwareXvi75S = fileDialog.FileName;
          else if (xenax.Type == "Tvi36V5")
            InstallerPersistentSettings.FirmwareTx36V5 = fileDialog.FileName;
          checkBoxFirmware.Checked = true;
          break;
        case "buttonWebMotion":
          textBoxWebMotion.Text = fileDialog.FileName;
          if (xenax.IsXPort)
            InstallerPersistentSettings.WebMotion75 = fileDialog.FileName;
          else if (xenax.Type == "Xvi48V8")
            InstallerPersistentSettings.WebMotion48 = fileDialog.FileName;
          else if (xenax.Type == "Xvi75V8S")
            InstallerPersistentSettings.WebMotion75S = fileDialog.FileName;
          checkBoxWebMotion.Checked = true;
          break;
        case "buttonUpdateGUI":
          textBoxUpdateGUI.Text = fileDialog.FileName;
          // Only Xvi48V8 and Xvi75V8S keep an update GUI path; other types show the file but store
          // no slot.
          if (xenax.Type == "Xvi48V8")
            InstallerPersistentSettings.WebMotionBoot48 = fileDialog.FileName;
          else if (xenax.Type == "Xvi75V8S")
            InstallerPersistentSettings.WebMotionBoot75S = fileDialog.FileName;
          checkBoxUpdateGUI.Checked = true;
          break;
        case "buttonApplication":
          // With several files the box shows the folder plus a " - Multiple" marker, which
          // buttonUpdate_Click recognises: picking C:\apps\a.txt and C:\apps\b.json shows
          // "C:\apps\ - Multiple". The marker text, not a file path, is what gets stored in the
          // per-type slot.
          if (fileDialog.FileNames.Count() <= 1)
          {
            textBoxApplication.Text = fileDialog.FileName;
            if (xenax.IsXPort)
              InstallerPersistentSettings.Applikation75 = fileDialog.FileName;
            else if (xenax.Type == "Xvi48V8")
              InstallerPersistentSettings.Applikation48 = fileDialog.FileName;
            else if (xenax.Type == "Xvi75V8S")
              InstallerPersistentSettings.Applikation75S = fileDialog.FileName;
            else if (xenax.Type == "Tvi36V5")
              InstallerPersistentSettings.Applikation36V5 = fileDialog.FileName;
          }
          else
          {
            textBoxApplication.Text = Path.GetDirectoryName(fileDialog.FileName) + "\\ - Multiple";
            InstallerPersistentSettings.UpdateApplications = new List<string>(fileDialog.FileNames);
            if (xenax.IsXPort)
              InstallerPersistentSettings.Applikation75 = textBoxApplication.Text;
            else if (xenax.Type == "Xvi48V8")
              InstallerPersistentSettings.Applikation48 = textBoxApplication.Text;
            else if (xenax.Type == "Xvi75V8S")
              InstallerPersistentSettings.Applikation75S = textBoxApplication.Text;
            else if (xenax.Type == "Tvi36V5")
              InstallerPersistentSettings.Applikation36V5 = textBoxApplication.Text;
          }
          // Runs after both branches, so after a single pick the list holds just that one file.
          InstallerPersistentSettings.UpdateApplications = new List<string>(fileDialog.FileNames);
          checkBoxApplication.Checked = true;
          break;
        case "buttonBusModule":
          // Bus module, SMU, Signateq and co-processor paths use one slot each, shared by all
          // device types.
          textBoxBusModule.Text = fileDialog.FileName;
          InstallerPersistentSettings.Busmodule = fileDialog.FileName;
          checkBoxBusModule.Checked = true;
          break;
        case "buttonSMUFW":
          textBoxSMUFW.Text = fileDialog.FileName;
          InstallerPersistentSettings.FirmwareSMU = fileDialog.FileName;
          checkBoxSMUFW.Checked = true;
          break;
        case "buttonSIGFW":
          textBoxSIGFW.Text = fileDialog.FileName;
          InstallerPersistentSettings.FirmwareSignateq = fileDialog.FileName;
          checkBoxSIGFW.Checked = true;
          break;
        case "buttonCOPFW":
          textBoxCOPFW.Text = fileDialog.FileName;
          InstallerPersistentSettings.FirmwareCoProcessor = fileDialog.FileName;
          checkBoxCOPFW.Checked = true;
          break;
      }
    }




    /// <summary>
    /// Runs on every close, also when the dialog is cancelled, so browsed paths are kept even if no
    /// update starts.
    /// </summary>
    private void XENAX_Update_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Bus module and SMU paths are saved for any type; Signateq and co-processor paths only in
      // the Xvi75V8S case.
      Properties.Settings.Default.FirmwareBusmodulePath = InstallerPersistentSettings.Busmodule;
      Properties.Settings.Default.FirmwareSMUPath = InstallerPersistentSettings.FirmwareSMU;
      switch (xenax.Type)
      {
        case ("Xvi75V8"):
          Properties.Settings.Default.Firmware75Path = InstallerPersistentSettings.FirmwareXvi75;
          Properties.Settings.Default.WebMotion75Path = InstallerPersistentSettings.WebMotion75;
          Properties.Settings.Default.Applikation75Path = InstallerPersistentSettings.Applikation75;
          break;
        case ("Xvi75V8S"):
          Properties.Settings.Default.Firmware75SPath = InstallerPersistentSettings.FirmwareXvi75S;
          Properties.Settings.Default.WebMotion75SPath = InstallerPersistentSettings.WebMotion75S;
          Properties.Settings.Default.WebMotionBoot75SPath = InstallerPersistentSettings.WebMotionBoot75S;
          Properties.Settings.Default.Applikation75SPath = InstallerPersistentSettings.Applikation75S;
          Properties.Settings.Default.FirmwareSignateqPath = InstallerPersistentSettings.FirmwareSignateq;
          Properties.Settings.Default.FirmwareCoProcessorPath = InstallerPersistentSettings.FirmwareCoProcessor;
          break;
        case ("Xvi48V8"):
          Properties.Settings.Default.Firmware48Path = InstallerPersistentSettings.FirmwareXvi48;
          Properties.Settings.Default.WebMotion48Path = InstallerPersistentSettings.WebMotion48;
          Properties.Settings.Default.WebMotionBoot48Path = InstallerPersistentSettings.WebMotionBoot48;
          Properties.Settings.Default.Applikation48Path = InstallerPersistentSettings.Applikation48;
          break;
        case ("Tvi36V5"):
          Properties.Settings.Default.Firmware36Path = InstallerPersistentSettings.FirmwareTx36V5;
          Properties.Settings.Default.Applikation36Path = InstallerPersistentSettings.Applikation36V5;
          break;
      }
      // Writes Properties.Settings to the user's settings store so the next session starts with
      // these paths.
      Properties.Settings.Default.Save();
    }

    /// <summary>
    /// Returns the folder of the given path, or "C:\\" when it cannot be derived or does not exist.
    /// Examples: "C:\\" itself has no parent, so GetDirectoryName returns null and the fallback is
    /// used; "C:\apps\ - Multiple" yields "C:\apps", kept if that folder exists.
    /// </summary>
    private string checkForDirectory(string fileName)
    {
      string path;

      try
      {
        // Any exception from GetDirectoryName, such as on a path it rejects, is caught and turned
        // into the fallback.
        path = Path.GetDirectoryName(fileName);
      }
      catch
      {
        path = "C:\\";
      }

      // Check if the file path doesnt exist. This may occur if a firmware and applications path from an old version is saved. 
      // Not exists and empty path is also possible if the user doesnt have ever installed a file.
      // This check then replaces the path with the default fileadress
      if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
        path = "C:\\";
      return path;
    }



    private void buttonUpdate_Click(object sender, EventArgs e)
    {
      // The checks run in a fixed order, and the first missing file shows a warning and returns
      // with the dialog still open. Each click starts from no flags, so a row unchecked after a
      // failed click is not sent.
      Updates = UpdateTypes.None;
      // Each row follows the same rule: a checked box needs File.Exists on its text box; unchecked
      // rows are skipped.
      if (checkBoxFirmware.Checked)
      {
        if (File.Exists(textBoxFirmware.Text))
        {
          Updates |= UpdateTypes.Firmware;
        }
        else
        {
          messageInvalidPath("Firmware");
          return;
        }
      }

      if (checkBoxWebMotion.Checked)
      {
        if (File.Exists(textBoxWebMotion.Text))
        {
          Updates |= UpdateTypes.WebMotion;
        }
        else
        {
          messageInvalidPath("WebMotion");
          return;
        }
      }

      if (checkBoxUpdateGUI.Checked)
      {
        if (File.Exists(textBoxUpdateGUI.Text))
        {
          Updates |= UpdateTypes.UpdateGUI;
        }
        else
        {
          messageInvalidPath("Update GUI");
          return;
        }
      }

      if (checkBoxApplication.Checked)
      {
        // Three outcomes: an existing single file resets UpdateApplications to just that file; the
        // " - Multiple" marker is accepted only when UpdateApplications holds a list, otherwise
        // the user is asked to browse again; any other text is an invalid path.
        if (File.Exists(textBoxApplication.Text))
        {
          InstallerPersistentSettings.UpdateApplications = new List<string>();
          InstallerPersistentSettings.UpdateApplications.Add(textBoxApplication.Text);
        }
        else if (textBoxApplication.Text.EndsWith("\\ - Multiple") && InstallerPersistentSettings.UpdateApplications == null)
        {
          messageReselectFiles("Application");
          return;
        }
        else if (!textBoxApplication.Text.EndsWith("\\ - Multiple"))
        {
          messageInvalidPath("Application");
          return;
        }

        // Reached by a valid single file or by the marker with a list present; the files
        // themselves are passed through InstallerPersistentSettings.UpdateApplications, not
        // through this flag.
        Updates |= UpdateTypes.Applications;
      }

      if (checkBoxBusModule.Checked)
      {
        if (File.Exists(textBoxBusModule.Text))
        {
          Updates |= UpdateTypes.BusModule;
        }
        else
        {
          messageInvalidPath("Bus Module Firwmare");
          return;
        }
      }

      if (checkBoxSMUFW.Checked)
      {
        if (File.Exists(textBoxSMUFW.Text))
        {
          Updates |= UpdateTypes.FirmwareSMU;
        }
        else
        {
          messageInvalidPath("SMU Firmware");
          return;
        }
      }

      if (checkBoxSIGFW.Checked)
      {
        if (File.Exists(textBoxSIGFW.Text))
        {
          Updates |= UpdateTypes.FirmwareSIG;
        }
        else
        {
          messageInvalidPath("SIGNATEQ® Firmware");
          return;
        }
      }

      if (checkBoxCOPFW.Checked)
      {
        if (File.Exists(textBoxCOPFW.Text))
        {
          Updates |= UpdateTypes.FirmwareCOP;
        }
        else
        {
          messageInvalidPath("CoProcessor Firmware");
          return;
        }
      }

      // Setting DialogResult before Close lets the caller tell an accepted selection from a plain
      // close; the close also triggers the FormClosing save.
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Shown for a checked row whose text does not name an existing file; the caller then returns
    /// and the dialog stays open.
    /// </summary>
    private void messageInvalidPath(string type)
    {
      MessageBox.Show(type + " path is invalid or file does not exist.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Shown when the multiple-file marker is present but no file list is held, so the list must be
    /// rebuilt by browsing.
    /// </summary>
    private void messageReselectFiles(string type)
    {
      MessageBox.Show("Please browse for " + type + " files again.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// The red warning label below the group is visible exactly while the Application row is
    /// ticked, whether by click or by getPath after browsing.
    /// </summary>
    private void checkBoxApplication_CheckedChanged(object sender, EventArgs e)
    {
      if (checkBoxApplication.Checked)
        labelAppWarning.Visible = true;
      else
        labelAppWarning.Visible = false;
    }
  }
}
