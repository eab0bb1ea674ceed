/*
 * Follows the same start-up order as the team server's database setup, but on a standalone file
 * with its own scripts. First the engine creates the file or upgrades its format, then a session
 * factory is built. Numbered scripts then run through DatabaseUpgraderFactory, and finally the
 * stored version is read in a session.
 */
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using ValleVex.Database;
using ValleVex.Database.Upgrading;
using ValleVex.Logging;

namespace Examples
{
    // Makes the database file if it is missing, upgrades it with two scripts and prints its version.
    public static class DatabaseExample
    {
        public static void Run(string[] args)
        {
            // With no argument, the file is database-example.sdf in the user's temp folder.
            var path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "database-example.sdf");
            var engine = new SqlCe4Engine(path);
            if (!File.Exists(path))
                engine.CreateDatabase();
            else if (engine.NeedsToBeUpgraded())
                engine.Upgrade();

            var versioner = new SqlCeDatabaseVersioner();
            using var sessionFactory = Fluently.Configure()
                .Database(MsSqlCeConfiguration.MsSqlCe40.ConnectionString("Data Source=" + path))
                .BuildSessionFactory();
            // The upgrader gets the same versioner instance that reads the version below.
            // NullLogger discards its messages.
            new DatabaseUpgraderFactory().Create(new TunnelScripts(), new NoActions(), sessionFactory, versioner, new NullLogger()).Upgrade();

            using var session = sessionFactory.OpenSession();
            // The version is read inside a transaction; Fold prints none when GetVersion finds no
            // stored version.
            using var transaction = session.BeginTransaction();
            Console.WriteLine(path + ": database version " + versioner.GetVersion(session).Fold(x => x.ToString(), () => "none"));
        }

        private class TunnelScripts : IUpgradeScriptProvider
        {
            /// <summary>
            /// Each UpgradeScript pairs a version number with its SQL statements. Script 2 alters
            /// the table that script 1 creates, so the numbers must keep that order.
            /// </summary>
            public IEnumerable<UpgradeScript> GetUpgradeScripts() => new[]
            {
                new UpgradeScript(1, new[] { "CREATE TABLE Tunnel (Id INT NOT NULL PRIMARY KEY, Name NVARCHAR(100) NOT NULL)" }),
                new UpgradeScript(2, new[] { "ALTER TABLE Tunnel ADD Length FLOAT" })
            };
        }

        /// <summary>
        /// Neither script needs an action beside its SQL, so the list is empty.
        /// </summary>
        private class NoActions : UpgradeActionProviderBase
        {
            protected override UpgradeActionList UpgradeActions => new UpgradeActionList();
        }
    }
}
