/*
 * Brings a database up to the newest known schema version inside a single session and transaction.
 * It reads the current version from the versioner and picks the scripts above it. It executes each
 * script and then runs any upgrade action registered for that script's version. All of this
 * commits once at the end, and any failure is rethrown as DatabaseUpdateException, so an
 * uncommitted transaction is disposed without reaching the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Logging;
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public class DatabaseUpgrader : IDatabaseUpgrader
    {
        private readonly IUpgradeScriptProvider _upgradeScriptProvider;
        private readonly IUpgradeScriptExecutor _upgradeScriptExecutor;
        private readonly IDatabaseVersioner _databaseVersioner;
        private readonly IUpgradeActionProvider _upgradeActionProvider;
        private readonly ISessionFactory _sessionFactory;

        public DatabaseUpgrader(IUpgradeScriptProvider upgradeScriptProvider,
                                IUpgradeScriptExecutor upgradeScriptExecutor,
                                IDatabaseVersioner databaseVersioner,
                                IUpgradeActionProvider upgradeActionProvider,
                                ISessionFactory sessionFactory)
        {
            _upgradeScriptProvider = upgradeScriptProvider;
            _upgradeScriptExecutor = upgradeScriptExecutor;
            _databaseVersioner = databaseVersioner;
            _upgradeActionProvider = upgradeActionProvider;
            _sessionFactory = sessionFactory;
        }

        public void Upgrade()
        {
            try
            {
                using (var session = _sessionFactory.OpenSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        RunUpgradeScripts(session);
                        // Commit comes after every script and action, so a run either stores all
                        // of its changes or none of them.
                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                // Keeps the inner message and wraps the original exception, including failures
                // raised during commit.
                throw new DatabaseUpdateException(e.Message, e);
            }
        }

        private void RunUpgradeScripts(ISession session)
        {
            foreach (var upgradeScript in GetUpgradeScriptsToRun(session))
            {
                _upgradeScriptExecutor.Execute(session, upgradeScript);
                // The action runs after the script's statements and version update, in the same
                // session, so it sees the new schema.
                RunUpgradeAction(session, upgradeScript.Version);
            }
        }

        private void RunUpgradeAction(ISession session, int version)
        {
            _upgradeActionProvider.GetUpgradeAction(version)
                                  .OnJust(action => action.Upgrade(session));
        }

        private IEnumerable<UpgradeScript> GetUpgradeScriptsToRun(ISession session)
        {
            // A known version selects only newer scripts; for example, version 3 with scripts 1 to
            // 5 runs 4 and 5. With no version table every script runs. Scripts run in the order
            // the provider yields them, since nothing here sorts them.
            return _databaseVersioner.GetVersion(session)
                                     .Fold(actualVersion => _upgradeScriptProvider.GetUpgradeScripts().Where(x => x.Version > actualVersion),
                                           () => _upgradeScriptProvider.GetUpgradeScripts());
        }
    }
}
