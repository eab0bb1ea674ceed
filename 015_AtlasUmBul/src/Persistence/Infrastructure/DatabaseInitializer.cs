/*
 * Prepares the team server's SQL Server Compact database at start and returns the NHibernate
 * session factory for it. The path comes from IDatabasePathProvider, and the file-level work comes
 * from ISqlCeEngine. The connection comes from ISqlCeDatabaseConfiguration, and the schema scripts
 * come from the upgrader that IDatabaseUpgraderFactory builds from the injected script and action
 * providers. The order matters: the file must exist in the engine's current format before the
 * session factory connects, and the scripts run through that same factory.
 */
using System.IO;
using Atlas.Um.Bul.Common;
using Atlas.Um.Bul.Persistence.Mappings;
using FluentNHibernate.Cfg;
using NHibernate;
using ValleVex.Database;
using ValleVex.Database.Conventions;
using ValleVex.Database.Upgrading;
using ValleVex.Logging;

namespace Atlas.Um.Bul.Persistence.Infrastructure
{
    public class DatabaseInitializer
    {
        private readonly ISqlCeEngine _sqlCeEngine;
        private readonly IDatabasePathProvider _databasePathProvider;
        private readonly ISqlCeDatabaseConfiguration _databaseConfiguration;
        private readonly IDatabaseUpgraderFactory _databaseUpgraderFactory;
        private readonly IUpgradeScriptProvider _upgradeScriptProvider;
        private readonly IUpgradeActionProvider _upgradeActionProvider;
        private readonly ILogger _logger;

        public DatabaseInitializer(ISqlCeEngine sqlCeEngine, IDatabasePathProvider databasePathProvider,
            ISqlCeDatabaseConfiguration databaseConfiguration, IDatabaseUpgraderFactory databaseUpgraderFactory,
            IUpgradeScriptProvider upgradeScriptProvider, IUpgradeActionProvider upgradeActionProvider, ILogger logger)
        {
            _sqlCeEngine = sqlCeEngine;
            _databasePathProvider = databasePathProvider;
            _databaseConfiguration = databaseConfiguration;
            _databaseUpgraderFactory = databaseUpgraderFactory;
            _upgradeScriptProvider = upgradeScriptProvider;
            _upgradeActionProvider = upgradeActionProvider;
            _logger = logger;
        }

        /// <summary>
        /// Creates the database file on first start or brings an older file to the current format,
        /// builds the session factory and runs the scripts the database has not had yet.
        /// </summary>
        public ISessionFactory InitializeDatabase()
        {
            var path = _databasePathProvider.Um10DatabasePath;
            if (!File.Exists(path))
            {
                // On first start the all-users folder may not exist yet, so it is made before the
                // engine writes the file. CreateDirectory does nothing when the folder is already
                // there.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                _sqlCeEngine.CreateDatabase();
            }
            else if (_sqlCeEngine.NeedsToBeUpgraded())
            {
                // An existing file is converted only when the engine reports an older file format.
                // A newly created file skips this step.
                _sqlCeEngine.Upgrade();
            }

            // Mappings are taken from every fluent map in the assembly that holds SiteMap, and
            // conventions from the assembly that holds EnumConvention.
            var sessionFactory = Fluently.Configure()
                .Database(_databaseConfiguration.CreatePersistenceConfigurer())
                .Mappings(m => m.FluentMappings.AddFromAssemblyOf<SiteMap>()
                                .Conventions.AddFromAssemblyOf<EnumConvention>())
                .BuildSessionFactory();

            // The upgrader runs on the factory just built, so the scripts use the same connection
            // settings as the sessions returned below. A new SqlCeDatabaseVersioner is made here
            // for it to track the database version.
            _databaseUpgraderFactory.Create(_upgradeScriptProvider, _upgradeActionProvider, sessionFactory,
                new SqlCeDatabaseVersioner(), _logger).Upgrade();

            return sessionFactory;
        }
    }
}
