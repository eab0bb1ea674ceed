/*
 * Stores the schema version in a one-row DatabaseVersion table, reached through raw commands on
 * the session's connection. A missing table means no version. Setting a version first creates the
 * table seeded with -1, then updates it. Subclasses supply only the table-existence check.
 */
using System.Data;
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public abstract class DatabaseVersionerBase : IDatabaseVersioner
    {
        protected abstract bool HasTable(IDbCommand command, string tableName);

        public Maybe<int> GetVersion(ISession session)
        {
            // Each step builds a new command because HasTable may add parameters, which a reused
            // command would carry into the next query.
            return HasDatabaseVersionTable(CreateCommand(session))
                       ? Maybe<int>.Just(GetDatabaseVersion(CreateCommand(session)))
                       : Maybe<int>.Nothing;
        }

        public void SetVersion(ISession session, int version)
        {
            if (!HasDatabaseVersionTable(CreateCommand(session)))
            {
                CreateDatabaseVersionTable(session);
            }

            // The UPDATE has no WHERE clause; it relies on the table holding exactly the single
            // seeded row.
            ExecuteSetVersion(CreateCommand(session), version);
        }

        private static void ExecuteSetVersion(IDbCommand command, int version)
        {
            command.CommandText = "UPDATE DatabaseVersion SET Version = @version";
            var parameter = command.CreateParameter();
            parameter.ParameterName = "version";
            parameter.Value = version;
            command.Parameters.Add(parameter);
            command.ExecuteNonQuery();
        }

        private static void CreateDatabaseVersionTable(ISession session)
        {
            // The seed row is needed because ExecuteSetVersion only updates. A new table therefore
            // reads -1 until the first SetVersion.
            ExecuteNonQuery(CreateCommand(session),
                            "CREATE TABLE DatabaseVersion (Version INT NOT NULL)");
            ExecuteNonQuery(CreateCommand(session),
                            "INSERT INTO DatabaseVersion VALUES(-1)");
        }

        private static void ExecuteNonQuery(IDbCommand command, string sql)
        {
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        private bool HasDatabaseVersionTable(IDbCommand command)
        {
            return HasTable(command, "DatabaseVersion");
        }

        private static int GetDatabaseVersion(IDbCommand command)
        {
            return ExecuteScalar<int>(command, "SELECT [Version] FROM [DatabaseVersion]");
        }

        protected static T ExecuteScalar<T>(IDbCommand command, string query)
        {
            command.CommandText = query;
            // Convert.ChangeType turns whatever numeric type the provider returns, such as a long
            // count, into T.
            return (T)Convert.ChangeType(command.ExecuteScalar(), typeof(T));
        }

        private static IDbCommand CreateCommand(ISession session)
        {
            var command = session.Connection.CreateCommand();
            // Enlisting puts the raw command in the session's current transaction, so callers must
            // have begun one.
            session.Transaction.Enlist(command);
            return command;
        }
    }
}
