// Stand-in for SQL Server Compact: a command parameter, bound by SQLite through Microsoft.Data.Sqlite.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeParameter : SqliteParameter
    {
        /// <summary>
        /// NHibernate sets it for large objects; SQLite stores the value by its own type.
        /// </summary>
        public SqlDbType SqlDbType { get; set; }
    }
}
