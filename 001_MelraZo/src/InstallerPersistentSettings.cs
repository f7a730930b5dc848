/*
 * Keeps the update file paths in static properties that every dialog shares for the whole process:
 * Load copies each stored setting into its property, and Save copies every property back and then
 * persists the settings. Load has to run before the properties are read, or they hold null. Also
 * declares the bit flags naming the kinds of update, and the interface through which the main
 * window shows an update dialog and reads which kinds were chosen.
 */
using System.Collections.Generic;
using Settings = XENAX_Ethernet_Installer.Properties.Settings;

namespace XENAX_Ethernet_Installer
{
    /// <summary>
    /// What the update dialogs show and choose: filled from the settings at start, written back
    /// by the dialogs and at close.
    /// </summary>
    public static class InstallerPersistentSettings
    {
        /// <summary>
        /// Several properties differ in name from the setting they mirror, such as FirmwareXvi75
        /// and Firmware75Path or Applications and ApplicationDir, so a rename or a new path has to
        /// be made in both Load and Save.
        /// </summary>
        public static string Busmodule { get; set; }
        public static string FirmwareSMU { get; set; }
        public static string FirmwareSignateq { get; set; }
        public static string FirmwareCoProcessor { get; set; }
        public static string FirmwareXvi75 { get; set; }
        public static string WebMotion75 { get; set; }
        public static string Applikation75 { get; set; }
        public static string FirmwareXvi75S { get; set; }
        public static string WebMotion75S { get; set; }
        public static string WebMotionBoot75S { get; set; }
        public static string Applikation75S { get; set; }
        public static string FirmwareXvi48 { get; set; }
        public static string WebMotion48 { get; set; }
        public static string WebMotionBoot48 { get; set; }
        public static string Applikation48 { get; set; }
        public static string FirmwareTx36V5 { get; set; }
        public static string Applikation36V5 { get; set; }
        public static string Applications { get; set; }
        /// <summary>The application files chosen in this session; not kept in the settings.</summary>
        public static List<string> UpdateApplications { get; set; }

        public static void Load()
        {
            Settings s = Settings.Default;
            Busmodule = s.FirmwareBusmodulePath;
            FirmwareSMU = s.FirmwareSMUPath;
            FirmwareSignateq = s.FirmwareSignateqPath;
            FirmwareCoProcessor = s.FirmwareCoProcessorPath;
            FirmwareXvi75 = s.Firmware75Path;
            WebMotion75 = s.WebMotion75Path;
            Applikation75 = s.Applikation75Path;
            FirmwareXvi75S = s.Firmware75SPath;
            WebMotion75S = s.WebMotion75SPath;
            WebMotionBoot75S = s.WebMotionBoot75SPath;
            Applikation75S = s.Applikation75SPath;
            FirmwareXvi48 = s.Firmware48Path;
            WebMotion48 = s.WebMotion48Path;
            WebMotionBoot48 = s.WebMotionBoot48Path;
            Applikation48 = s.Applikation48Path;
            FirmwareTx36V5 = s.Firmware36Path;
            Applikation36V5 = s.Applikation36Path;
            Applications = s.ApplicationDir;
        }

        public static void Save()
        {
            Settings s = Settings.Default;
            // Every property is written back whether it changed or not, so a property left null
            // replaces the stored value with null.
            s.FirmwareBusmodulePath = Busmodule;
            s.FirmwareSMUPath = FirmwareSMU;
            s.FirmwareSignateqPath = FirmwareSignateq;
            s.FirmwareCoProcessorPath = FirmwareCoProcessor;
            s.Firmware75Path = FirmwareXvi75;
            s.WebMotion75Path = WebMotion75;
            s.Applikation75Path = Applikation75;
            s.Firmware75SPath = FirmwareXvi75S;
            s.WebMotion75SPath = WebMotion75S;
            s.WebMotionBoot75SPath = WebMotionBoot75S;
            s.Applikation75SPath = Applikation75S;
            s.Firmware48Path = FirmwareXvi48;
            s.WebMotion48Path = WebMotion48;
            s.WebMotionBoot48Path = WebMotionBoot48;
            s.Applikation48Path = Applikation48;
            s.Firmware36Path = FirmwareTx36V5;
            s.Applikation36Path = Applikation36V5;
            s.ApplicationDir = Applications;
            s.Save();
        }
    }

    /// <summary>
    /// Each value is its own bit, so choices combine with |: Firmware | WebMotion | Applications is
    /// 1 + 2 + 8 = 11, and (updates &amp; UpdateTypes.WebMotion) != 0 tests for one kind.
    /// </summary>
    [System.Flags]
    public enum UpdateTypes
    {
        /// <summary>
        /// None is zero, so it can't be found with &amp;; compare the whole value to None to learn
        /// that nothing was chosen.
        /// </summary>
        None = 0,
        Firmware = 1,
        WebMotion = 2,
        UpdateGUI = 4,
        Applications = 8,
        BusModule = 16,
        FirmwareSMU = 32,
        FirmwareSIG = 64,
        FirmwareCOP = 128
    }

    /// <summary>The update dialogs as the main window opens them.</summary>
    public interface IController_Update
    {
        /// <summary>
        /// The kinds of update picked in the dialog, as a combination of UpdateTypes bits.
        /// </summary>
        UpdateTypes Updates { get; }
        /// <summary>
        /// These match Form's own ShowDialog overloads, so a dialog deriving from Form meets them
        /// without extra code.
        /// </summary>
        System.Windows.Forms.DialogResult ShowDialog();
        System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner);
    }
}
