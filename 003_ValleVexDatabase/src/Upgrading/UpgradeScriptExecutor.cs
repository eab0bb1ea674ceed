using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Dialect;

namespace ValleVex.Database.Upgrading
{
    /// <summary>
    /// Runs a script's statements in order, each as its own command in the session's transaction,
    /// and then records the script's version. A failing statement is rethrown with its SQL in the
    /// message, so the version for that script is not written.
    /// </summary>
    public class UpgradeScriptExecutor : IUpgradeScriptExecutor
    {
        private readonly IDatabaseVersioner _databaseVersioner;

        public UpgradeScriptExecutor(IDatabaseVersioner databaseVersioner)
        {
            _databaseVersioner = databaseVersioner;
        }

        public void Execute(ISession session, UpgradeScript upgradeScript)
        {
            ExecuteStatements(session, upgradeScript.Script);
            // The version is set only after every statement has succeeded.
            _databaseVersioner.SetVersion(session, upgradeScript.Version);
        }

        private static void ExecuteStatements(ISession session, IEnumerable<string> statements)
        {
            foreach (string sql in statements)
            {
                ExecuteNonQuery(session, sql);
            }
        }

        private static void ExecuteNonQuery(ISession session, string sql)
        {
            try
            {
                // Each statement gets its own disposed command, enlisted so it joins the upgrade
                // transaction.
                using (var command = session.Connection.CreateCommand())
                {
                    command.CommandText = sql;
                    session.Transaction.Enlist(command);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                throw new DatabaseUpdateException("Failing script is: " + sql, e);
            }
        }
    }
}
