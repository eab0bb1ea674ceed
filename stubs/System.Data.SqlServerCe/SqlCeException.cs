// Stand-in for SQL Server Compact: the errors its engine and connection raise.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message) : base(message)
        {
        }
    }

    public class SqlCeInvalidDatabaseFormatException : SqlCeException
    {
        public SqlCeInvalidDatabaseFormatException(string message) : base(message)
        {
        }
    }
}
