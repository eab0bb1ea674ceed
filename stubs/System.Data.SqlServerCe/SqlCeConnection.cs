// Stand-in for SQL Server Compact: a connection to the database file, handed to SQLite through Microsoft.Data.Sqlite.
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : SqliteConnection
    {
        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Takes a SQL Server Compact connection string; only its Data Source is used. As with SQL Server
        /// Compact, the file must exist (SqlCeEngine.CreateDatabase makes it).
        /// </summary>
        public override string ConnectionString
        {
            set { base.ConnectionString = ToSqlite(value, SqliteOpenMode.ReadWrite); }
        }

        public override void Open()
        {
            SqlCeEngine.CheckFileFormat(DataSource);
            base.Open();
        }

        public override SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };
        }

        /// <summary>
        /// Adds the DataTypes collection, SQLite's storage classes, which NHibernate reads beside the
        /// reserved words when it builds a session factory.
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            if (!string.Equals(collectionName, DbMetaDataCollectionNames.DataTypes, StringComparison.OrdinalIgnoreCase))
                return base.GetSchema(collectionName, restrictionValues);

            var dataTypes = new DataTable(DbMetaDataCollectionNames.DataTypes);
            dataTypes.Columns.Add("TypeName");
            dataTypes.Columns.Add("DataType");
            dataTypes.Rows.Add("INTEGER", typeof(long).FullName);
            dataTypes.Rows.Add("REAL", typeof(double).FullName);
            dataTypes.Rows.Add("TEXT", typeof(string).FullName);
            dataTypes.Rows.Add("BLOB", typeof(byte[]).FullName);
            return dataTypes;
        }

        internal static string ToSqlite(string connectionString, SqliteOpenMode mode)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            builder.TryGetValue("Data Source", out var dataSource);
            return new SqliteConnectionStringBuilder { DataSource = (string)dataSource ?? string.Empty, Mode = mode, Pooling = false }.ToString();
        }
    }
}
