// Stand-in for SQL Server Compact: the engine that creates and upgrades a database file, here a SQLite file.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        // SQLite writes its schema format number (1 to 4) at byte 44 of the file header; 4 is the
        // current one. An older file stands for a file of an earlier SQL Server Compact version.
        private const int CurrentFileFormat = 4;

        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        public void CreateDatabase()
        {
            using (var connection = new SqliteConnection(SqlCeConnection.ToSqlite(LocalConnectionString, SqliteOpenMode.ReadWriteCreate)))
            {
                if (File.Exists(connection.DataSource))
                    throw new SqlCeException("The database file already exists: " + connection.DataSource);
                connection.Open();
            }
        }

        /// <summary>
        /// Rewrites the file in the current format; VACUUM rebuilds it from its schema.
        /// </summary>
        public void Upgrade()
        {
            using (var connection = new SqliteConnection(SqlCeConnection.ToSqlite(LocalConnectionString, SqliteOpenMode.ReadWrite)))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "VACUUM";
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
        }

        internal static void CheckFileFormat(string path)
        {
            if (!File.Exists(path))
                return;

            var header = new byte[48];
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // A file shorter than the header is a new, empty database.
                if (file.Read(header, 0, header.Length) < header.Length)
                    return;
            }

            var format = (header[44] << 24) | (header[45] << 16) | (header[46] << 8) | header[47];
            // 0 means no table has been made yet.
            if (format > 0 && format < CurrentFileFormat)
                throw new SqlCeInvalidDatabaseFormatException("The database file has been created by an earlier version; upgrade it with SqlCeEngine.Upgrade(): " + path);
        }
    }
}
