// Stand-in for SQL Server Compact: a command, run by SQLite through Microsoft.Data.Sqlite.
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : SqliteCommand
    {
        // SQLite has no INFORMATION_SCHEMA; its tables are listed in sqlite_master.
        private static readonly Regex CatalogTables = new Regex(@"\bINFORMATION_SCHEMA\.TABLES\b", RegexOptions.IgnoreCase);
        private const string SqliteTables = "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table')";

        public override string CommandText
        {
            set { base.CommandText = value == null ? null : CatalogTables.Replace(value, SqliteTables); }
        }

        public override SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }
    }
}
