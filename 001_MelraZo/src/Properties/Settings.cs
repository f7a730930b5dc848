/*
 * Keeps the user-scoped settings through ApplicationSettingsBase: the last file path of each
 * dialog, the application directory and three timeouts in milliseconds. The path settings start
 * empty and ApplicationDir starts as "n/a". setTimeouts in the form copies the three timeouts into
 * fields when the form loads. Every property reads and writes the base indexer by a key string, so
 * the stored values live in the base class, not in fields.
 */
using System.Configuration;

namespace XENAX_Ethernet_Installer.Properties
{
    /// <summary>
    /// The user settings: the last paths of each dialog and the timeouts (milliseconds).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a SettingsBase wrapper whose access is serialized, so update tasks
        /// and the UI thread can share one instance. The cast is needed because Synchronized
        /// returns the base type.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Each key string must equal its property's name, because the indexer looks the setting up
        /// by that name and fails at run time on a mismatch.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string FirmwareBusmodulePath { get => (string)this["FirmwareBusmodulePath"]; set => this["FirmwareBusmodulePath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FirmwareSMUPath { get => (string)this["FirmwareSMUPath"]; set => this["FirmwareSMUPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Firmware75Path { get => (string)this["Firmware75Path"]; set => this["Firmware75Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebMotion75Path { get => (string)this["WebMotion75Path"]; set => this["WebMotion75Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Applikation75Path { get => (string)this["Applikation75Path"]; set => this["Applikation75Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Firmware75SPath { get => (string)this["Firmware75SPath"]; set => this["Firmware75SPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebMotion75SPath { get => (string)this["WebMotion75SPath"]; set => this["WebMotion75SPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebMotionBoot75SPath { get => (string)this["WebMotionBoot75SPath"]; set => this["WebMotionBoot75SPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Applikation75SPath { get => (string)this["Applikation75SPath"]; set => this["Applikation75SPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FirmwareSignateqPath { get => (string)this["FirmwareSignateqPath"]; set => this["FirmwareSignateqPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FirmwareCoProcessorPath { get => (string)this["FirmwareCoProcessorPath"]; set => this["FirmwareCoProcessorPath"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Firmware48Path { get => (string)this["Firmware48Path"]; set => this["Firmware48Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebMotion48Path { get => (string)this["WebMotion48Path"]; set => this["WebMotion48Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string WebMotionBoot48Path { get => (string)this["WebMotionBoot48Path"]; set => this["WebMotionBoot48Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Applikation48Path { get => (string)this["Applikation48Path"]; set => this["Applikation48Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Firmware36Path { get => (string)this["Firmware36Path"]; set => this["Firmware36Path"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Applikation36Path { get => (string)this["Applikation36Path"]; set => this["Applikation36Path"] = value; }

        // "n/a" as in the update dialogs: the Application Selection dialog takes its directory name
        [UserScopedSetting, DefaultSettingValue("n/a")]
        public string ApplicationDir { get => (string)this["ApplicationDir"]; set => this["ApplicationDir"] = value; }

        /// <summary>
        /// The default text "3000" is converted to an int: 3000 ms, or 3 seconds, for a search.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3000")]
        public int SearchTimeout { get => (int)this["SearchTimeout"]; set => this["SearchTimeout"] = value; }

        /// <summary>
        /// The UDP timeout defaults to 5000 ms, longer than the search and TCP defaults.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("5000")]
        public int UdpTimeout { get => (int)this["UdpTimeout"]; set => this["UdpTimeout"] = value; }

        /// <summary>
        /// The TCP timeout defaults to 3000 ms, the same as the search timeout.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3000")]
        public int TcpTimeout { get => (int)this["TcpTimeout"]; set => this["TcpTimeout"] = value; }
    }
}
