/*
 * Exposes one shared, synchronized settings instance holding the per-user UseLicenseServer flag,
 * which reads false until a value is set; the property reads and writes it by name.
 */
using System.Configuration;

namespace ValleVex.Licensing.Properties
{
    /// <summary>
    /// The user settings of the licensing library.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => DefaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseLicenseServer
        {
            get { return (bool)this["UseLicenseServer"]; }
            set { this["UseLicenseServer"] = value; }
        }
    }
}
