namespace Atlas.Um.Bul.Common
{
    /// <summary>
    /// Names and all-users folders of the team server.
    /// </summary>
    public interface IGlobals
    {
        string TeamServerNameWithVersionAndSuffix { get; }

        /// <summary>
        /// Holds the team server's database and settings.
        /// </summary>
        string Um10TeamServerAllUsersAppDataFolder { get; }

        /// <summary>
        /// Holds the database UM.db of the web server that runs beside the team server.
        /// </summary>
        string Um20TeamServerAllUsersAppDataFolder { get; }
    }
}
