using System;
using System.IO;

namespace Atlas.Um.Bul.Common
{
    /// <summary>
    /// The folders lie under the machine's common application data folder (C:\ProgramData on
    /// Windows, /usr/share on Linux).
    /// </summary>
    public class DefaultGlobals : IGlobals
    {
        private static readonly string AllUsersAppDataFolder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Atlas", "Um");

        public string TeamServerNameWithVersionAndSuffix
        {
            get { return "Team Server " + typeof(DefaultGlobals).Assembly.GetName().Version.ToString(2); }
        }

        public string Um10TeamServerAllUsersAppDataFolder
        {
            get { return Path.Combine(AllUsersAppDataFolder, "TeamServer10"); }
        }

        public string Um20TeamServerAllUsersAppDataFolder
        {
            get { return Path.Combine(AllUsersAppDataFolder, "TeamServer20"); }
        }
    }
}
