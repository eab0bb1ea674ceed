/*
 * Checks for a table by counting matches in INFORMATION_SCHEMA.TABLES. A null name is sent as
 * DBNull, and only a count of exactly one counts as present.
 */
using System;
using System.Data;

namespace ValleVex.Database.Upgrading
{
    public class SqlCeDatabaseVersioner : DatabaseVersionerBase
    {
        protected override bool HasTable(IDbCommand command, string tableName)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = "tableName";
            parameter.Value = (object)tableName ?? DBNull.Value;
            command.Parameters.Add(parameter);
            // The parameter is added before the query text is set, which works because
            // ExecuteScalar only replaces CommandText.
            var count = ExecuteScalar<int>(command, "SELECT COUNT(TABLE_NAME) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @tableName");
            return count == 1;
        }
    }
}
