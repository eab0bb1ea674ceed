/*
 * Assembles a DatabaseUpgrader whose script executor logs before and after each script, sharing
 * one versioner between the upgrader's version check and the executor's version writes.
 */
using ValleVex.Logging;
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public class DatabaseUpgraderFactory : IDatabaseUpgraderFactory
    {
        public IDatabaseUpgrader Create(IUpgradeScriptProvider upgradeScriptProvider, IUpgradeActionProvider upgradeActionProvider, ISessionFactory sessionFactory, IDatabaseVersioner databaseVersioner, ILogger logger)
        {
            var upgradeScriptExecutor = new LoggingScriptExecutor(new UpgradeScriptExecutor(databaseVersioner), logger);

            return new DatabaseUpgrader(upgradeScriptProvider, upgradeScriptExecutor, databaseVersioner, upgradeActionProvider, sessionFactory);
        }
    }
}
