/*
 * Declares building an upgrader from its script and action sources, a session factory, a versioner
 * and a logger.
 */
using ValleVex.Logging;
using NHibernate;

namespace ValleVex.Database.Upgrading
{
    public interface IDatabaseUpgraderFactory
    {
        IDatabaseUpgrader Create(IUpgradeScriptProvider upgradeScriptProvider, 
            IUpgradeActionProvider upgradeActionProvider,
            ISessionFactory sessionFactory,
            IDatabaseVersioner databaseVersioner,
            ILogger logger);
    }
}
