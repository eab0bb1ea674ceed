using System;

namespace Atlas.Um.TeamServerService.Settings
{
    /// <summary>
    /// The service's settings, kept as an XML file by ServerSettingsPersister.
    /// </summary>
    public class ServerSettings
    {
        public string Host { get; set; }
        public int ServicePort { get; set; }
        public string BackupFolder { get; set; }

        /// <summary>
        /// Only its time of day is used: the daily backup starts then.
        /// </summary>
        public DateTime BackupDate { get; set; }

        public bool BackupIsActive { get; set; }
        public int SiteTakeoverTimeout { get; set; }

        public ServerSettings Copy()
        {
            return (ServerSettings) MemberwiseClone();
        }
    }
}
