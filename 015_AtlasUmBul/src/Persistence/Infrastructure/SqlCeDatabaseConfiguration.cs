/*
 * Supplies the connection pieces for one SQL Server Compact 4.0 file: an NHibernate configurer,
 * new connections and new commands, all from one connection string built from the path.
 */
using System.Data;
using System.Data.SqlServerCe;
using FluentNHibernate.Cfg.Db;

namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    public class SqlCeDatabaseConfiguration : ISqlCeDatabaseConfiguration
    {
        private readonly string _connectionString;

        public SqlCeDatabaseConfiguration(string path)
        {
            _connectionString = "Data Source=" + path;
        }

        public IPersistenceConfigurer CreatePersistenceConfigurer()
        {
            return MsSqlCeConfiguration.MsSqlCe40.ConnectionString(_connectionString);
        }

        public IDbConnection CreateConnection()
        {
            return new SqlCeConnection(_connectionString);
        }

        public IDbCommand CreateCommand()
        {
            // The command is made without a connection, so the caller must attach one before
            // running it.
            return new SqlCeCommand();
        }
    }
}
