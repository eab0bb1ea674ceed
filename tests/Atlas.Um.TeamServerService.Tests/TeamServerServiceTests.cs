/*
 * Runs the team server service's parts against real files in a temporary folder: a database file
 * built by DatabaseInitializer, the settings XML and dated backup folders. Each test gets a fresh
 * TestGlobals, whose folder Dispose deletes after it closes and clears the shared session factory.
 * InitializeDatabaseWithSites puts a factory into SessionFactorySingleton and seeds sites. The
 * backup and container tests then read those sites through it. RecordingLogger keeps every message
 * in a thread-safe queue, and the tests assert on it or poll it while the service runs.
 */
using System.Collections.Concurrent;
using Atlas.Um.Bul.Common;
using Atlas.Um.Bul.Entities;
using Atlas.Um.Bul.ImportExport.Sites.Sitx_trunk;
using Atlas.Um.Bul.Persistence.DatabaseRepositories;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.Bul.Persistence.Interfaces;
using Atlas.Um.TeamServerService.Backup;
using Atlas.Um.TeamServerService.Bootstrapper;
using Atlas.Um.TeamServerService.Settings;
using NHibernate;
using StructureMap;
using ValleVex;
using ValleVex.Database;
using ValleVex.Database.Upgrading;
using ValleVex.Extensions;
using ValleVex.Io;
using ValleVex.Io.Serialization;
using ValleVex.Logging;
using ValleVex.Utils;

// The session factory and the container are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Atlas.Um.TeamServerService.Tests
{
    // Each test works in a new folder that stands for the team server's all-users folder.
    public class TeamServerServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own temporary
        /// all-users folder.
        /// </summary>
        private readonly TestGlobals _globals = new TestGlobals();
        private readonly RecordingLogger _logger = new RecordingLogger();

        public void Dispose()
        {
            // Cleared as well as disposed, so a later test that never seeds the database does not
            // pick up a closed factory from the process-wide singleton.
            SessionFactorySingleton.Factory?.Dispose();
            SessionFactorySingleton.Factory = null;
            Directory.Delete(_globals.Um10TeamServerAllUsersAppDataFolder, true);
        }

        [Fact]
        public void BacksUpEverySiteDailyAtTheSetTimeAndCleansOldBackups()
        {
            InitializeDatabaseWithSites("North", "South");
            var backupRoot = Path.Combine(_globals.Um10TeamServerAllUsersAppDataFolder, "Backups");
            var persister = CreatePersister();
            var fileGateway = new FileGateway(_logger);
            var errorReporter = new ErrorReporter(_logger);
            // Real collaborators throughout, so the test covers export, file writing and cleaning
            // of old folders together.
            var backuper = new Backuper(fileGateway, new SiteSitxExporter(), errorReporter, new BackupDirectoryCleaner(fileGateway, errorReporter));
            var service = new TeamServerServiceFactory(persister, backuper, new SiteDatabaseRepository(), fileGateway, _logger).Create();
            // Read right before the start: the backup is due in 3 s, on the day the folders count from.
            var backupAt = DateTime.Now.AddSeconds(3);
            // Day folders are named by ISO date, as the backuper names its own. By the final
            // assertion the 9-day folder is the only one removed.
            foreach (var daysAgo in new[] { 10, 9, 3 })
                Directory.CreateDirectory(Path.Combine(backupRoot, backupAt.Date.AddDays(-daysAgo).ToIso8601Date()));
            // Saved through the same persister the service was built with, after it was built and
            // before Run, so the due time set here is the one the service acts on.
            persister.SaveToFile(new ServerSettings { BackupFolder = backupRoot, BackupIsActive = true, BackupDate = backupAt });

            service.Run();

            // Polls for up to 30 s in 100 ms steps. On timeout the loop just ends and the
            // Assert.Contains below fails.
            var deadline = DateTime.Now.AddSeconds(30);
            while (!_logger.Messages.Any(m => m.StartsWith("Backup of")) && DateTime.Now < deadline)
                Thread.Sleep(100);
            // The message carries the site count, the target folder and the result of the backup
            // check.
            Assert.Contains("Backup of 2 sites into " + backupRoot + ": EverythingIsOk", _logger.Messages);
            var today = Path.Combine(backupRoot, backupAt.Date.ToIso8601Date());
            var files = Directory.GetFiles(today).Select(Path.GetFileName).OrderBy(x => x).ToList();
            // Sorted by name, North comes first; its name follows site, ISO date, four word
            // characters and the .sitx extension.
            Assert.Collection(files, f => Assert.Matches(@"^North_\d{4}-\d\d-\d\d_\w{4}\.sitx$", f), f => Assert.StartsWith("South_", f));
            // Opening the file as XML checks that the North file holds the North site, not only
            // that it is named so.
            Assert.Equal("North", System.Xml.Linq.XDocument.Load(Path.Combine(today, files[0])).Root.Attribute("Name").Value);
            // The day-1 folder is past the daily level and on no coarser interval; days 0 and 7 stay.
            Assert.Equal(new[] { -10, -3, 0 }, Directory.GetDirectories(backupRoot).Select(d => (DateTime.Parse(Path.GetFileName(d)) - backupAt.Date).Days).OrderBy(x => x));
        }

        /// <summary>
        /// Read across the rows: with no root folder the check fails first. An empty folder passes
        /// only within one day of the first start. Otherwise the newest backup may be 1 day old but
        /// not 2.
        /// </summary>
        [Theory]
        [InlineData(null, 0, CheckBackupResultEnum.BackupDirectoryNotFound)]
        [InlineData(new int[0], 1, CheckBackupResultEnum.EverythingIsOk)]
        [InlineData(new int[0], 2, CheckBackupResultEnum.NoBackupFound)]
        [InlineData(new[] { 5, 1 }, 9, CheckBackupResultEnum.EverythingIsOk)]
        [InlineData(new[] { 5, 2 }, 9, CheckBackupResultEnum.LatestBackupTooOld)]
        public void ChecksTheLatestBackup(int[] backupDaysAgo, int firstStartDaysAgo, CheckBackupResultEnum expected)
        {
            var backupRoot = Path.Combine(_globals.Um10TeamServerAllUsersAppDataFolder, "Backups");
            // The null row creates no day folders and, below, no root either.
            foreach (var daysAgo in backupDaysAgo ?? new int[0])
                Directory.CreateDirectory(Path.Combine(backupRoot, DateTime.Today.AddDays(-daysAgo).ToIso8601Date()));
            // An empty array creates no day folder, so the root is made here; for other rows it
            // already exists and CreateDirectory leaves it as is.
            if (backupDaysAgo != null)
                Directory.CreateDirectory(backupRoot);
            var fileGateway = new FileGateway(_logger);
            var backuper = new Backuper(fileGateway, new SiteSitxExporter(), new ErrorReporter(_logger), new BackupDirectoryCleaner(fileGateway, new ErrorReporter(_logger)));

            Assert.Equal(expected, backuper.CheckBackup(backupRoot, DateTime.Today.AddDays(-firstStartDaysAgo)));
        }

        [Fact]
        public void SavesAndLoadsTheSettingsInTheAllUsersFolder()
        {
            var persister = CreatePersister();
            // No settings file exists yet, so the loaded defaults have backup switched off.
            Assert.False(persister.LoadFromFile().BackupIsActive);

            persister.SaveToFile(new ServerSettings { Host = "server1", ServicePort = 4000, BackupFolder = "/backups", BackupDate = new DateTime(2020, 1, 1, 2, 30, 0), BackupIsActive = true, SiteTakeoverTimeout = 15 });
            // A new persister reads from disk rather than from anything the first one kept.
            var loaded = CreatePersister().LoadFromFile();

            Assert.True(File.Exists(Path.Combine(_globals.Um10TeamServerAllUsersAppDataFolder, "ServerSettings.xml")));
            // Compared as one tuple, so a mismatch reports all six values at once.
            Assert.Equal(("server1", 4000, "/backups", new TimeSpan(2, 30, 0), true, 15),
                (loaded.Host, loaded.ServicePort, loaded.BackupFolder, loaded.BackupDate.TimeOfDay, loaded.BackupIsActive, loaded.SiteTakeoverTimeout));
        }

        [Fact]
        public void CreatesTheDatabaseOnFirstStartAndUpgradesItOnce()
        {
            var path = new DatabasePathProvider(_globals).Um10DatabasePath;
            // The first start creates the file; the factory is disposed so the second start opens
            // the existing file.
            CreateDatabaseInitializer().InitializeDatabase().Dispose();
            Assert.True(File.Exists(path));

            using var sessionFactory = CreateDatabaseInitializer().InitializeDatabase();
            using var session = sessionFactory.OpenSession();
            using (session.BeginTransaction())
                Assert.Equal(Maybe<int>.Just(1), new SqlCeDatabaseVersioner().GetVersion(session));
            // Assert.Single with a value counts equal messages: one means the second start found
            // version 1 and ran no upgrade.
            Assert.Single(_logger.Messages, "Updated database to version 1");
        }

        [Fact]
        public void TheBootstrappedContainerGivesTheSiteRepositoryThatReadsTheSites()
        {
            InitializeDatabaseWithSites("North", "South");
            // Bootstrapping fills the process-wide ObjectFactory; the repository it hands out
            // reads through the singleton factory seeded above.
            ContainerBootstrapper.BootstrapStructureMap();

            var repository = ObjectFactory.GetInstance<ISiteRepository>();

            // The cast also checks the mapping: any other implementation throws
            // InvalidCastException.
            Assert.Equal(new[] { "North", "South" }, ((SiteDatabaseRepository) repository).GetAll().Select(s => s.Name).OrderBy(x => x));
            Assert.IsType<TeamServerService>(ObjectFactory.GetInstance<ITeamServerServiceFactory>().Create());
        }

        private ServerSettingsPersister CreatePersister()
        {
            // A real FileGateway, so settings go to a file under the test's all-users folder.
            return new ServerSettingsPersister(new XmlFileSerializer<ServerSettings>(new FileGateway(_logger), _logger), _globals, new RuntimeEnvironment(), new AssemblyWrapper());
        }

        private DatabaseInitializer CreateDatabaseInitializer()
        {
            // Every call builds a new initializer on the same path, so a second call finds what
            // the first one made.
            var path = new DatabasePathProvider(_globals).Um10DatabasePath;
            var scripts = new SqlCeUmUpgradeScriptProvider(new UpgradeScriptFactory(new SqlScriptLoader(new SqlScriptPreProcessor(), new ResourceFinderService())));
            return new DatabaseInitializer(new SqlCe4Engine(path), new DatabasePathProvider(_globals), new SqlCeDatabaseConfiguration(path),
                new DatabaseUpgraderFactory(), scripts, new SqlCeUmUpgradeActionProvider(), _logger);
        }

        private void InitializeDatabaseWithSites(params string[] names)
        {
            // Left in the singleton for the code under test to use; Dispose closes it.
            SessionFactorySingleton.Factory = CreateDatabaseInitializer().InitializeDatabase();
            using var session = SessionFactorySingleton.Factory.OpenSession();
            using var transaction = session.BeginTransaction();
            foreach (var name in names)
            {
                // Each site gets one tunnel named after it with " ramp", and all rows are saved in
                // one transaction.
                var site = new Site { Name = name };
                session.Save(site);
                session.Save(new Tunnel { Name = name + " ramp", Site = site });
            }
            transaction.Commit();
        }

        private class TestGlobals : IGlobals
        {
            public string TeamServerNameWithVersionAndSuffix => "Team Server";
            /// <summary>
            /// The temporary folder is created once, when the instance is built, and the property
            /// returns it unchanged.
            /// </summary>
            public string Um10TeamServerAllUsersAppDataFolder { get; } = Directory.CreateTempSubdirectory().FullName;
            /// <summary>
            /// Pointing both versions at one folder keeps every file the service writes inside the
            /// folder Dispose removes.
            /// </summary>
            public string Um20TeamServerAllUsersAppDataFolder => Um10TeamServerAllUsersAppDataFolder;
        }

        /// <summary>
        /// Exceptions are dropped; only the message text is kept, which is all the assertions
        /// compare.
        /// </summary>
        private class RecordingLogger : ILogger
        {
            public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();
            public void Fatal(string message, Exception exception) => Add(message);
            public void Error(string message, Exception exception) => Add(message);
            public void Warning(string message, Exception exception) => Add(message);
            public void Warning(string message) => Add(message);
            public void Information(string message) => Add(message);
            public void Trace(string message) => Add(message);
            public void Debug(string message, Exception exception) => Add(message);
            public void Debug(string message) => Add(message);
            private void Add(string message) => Messages.Enqueue(message);
        }
    }
}
