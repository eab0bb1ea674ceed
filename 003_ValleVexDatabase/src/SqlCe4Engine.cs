using System.Data.SqlServerCe;

namespace ValleVex.Database
{
    /// <summary>
    /// Creates, checks and upgrades a SQL Server Compact 4.0 database file.
    /// </summary>
    public class SqlCe4Engine : ISqlCeEngine
    {
        private readonly string _connectionString;

        public SqlCe4Engine(string path)
        {
            _connectionString = "Data Source=" + path;
        }

        public void CreateDatabase()
        {
            using (var engine = new SqlCeEngine(_connectionString))
            {
                engine.CreateDatabase();
            }
        }

        public void Upgrade()
        {
            using (var engine = new SqlCeEngine(_connectionString))
            {
                engine.Upgrade();
            }
        }

        /// <summary>
        /// A file of an earlier SQL Server Compact version cannot be opened until it is upgraded.
        /// </summary>
        public bool NeedsToBeUpgraded()
        {
            try
            {
                using (var connection = new SqlCeConnection(_connectionString))
                {
                    connection.Open();
                }
                return false;
            }
            catch (SqlCeInvalidDatabaseFormatException)
            {
                return true;
            }
        }
    }
}
