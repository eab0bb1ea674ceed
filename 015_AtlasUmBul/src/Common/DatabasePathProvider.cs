/*
 * Gives the path of the team server's database file, UM.sdf, inside the all-users folder that
 * IGlobals names, building it anew on each read.
 */
using System.IO;

namespace Atlas.Um.Bul.Common
{
    public class DatabasePathProvider : IDatabasePathProvider
    {
        private readonly IGlobals _globals;

        public DatabasePathProvider(IGlobals globals)
        {
            _globals = globals;
        }

        public string Um10DatabasePath
        {
            get { return Path.Combine(_globals.Um10TeamServerAllUsersAppDataFolder, "UM.sdf"); }
        }
    }
}
