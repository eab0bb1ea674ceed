/*
 * Exercises site backup and the server settings editor against real components. Each test instance
 * gets its own temporary folder, which holds the SQL CE database and the exported files. Dispose
 * releases the shared session factory before deleting that folder. The backup test seeds two sites
 * through CreateDatabaseWithSites and adds one that was never saved, so that site's export fails
 * while the others go through.
 */
using Atlas.Um.Bul.Entities;
using Atlas.Um.Bul.ImportExport.Sites.Sitx_trunk;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.TeamServerAdministration.EditServerSettings;
using Atlas.Um.TeamServerAdministration.Settings;
using Atlas.Um.TeamServerService.Backup;
using Atlas.Um.TeamServerService.Settings;
using ValleVex.Database;
using ValleVex.Database.Upgrading;
using ValleVex.Logging;
using ValleVex.Utils;

namespace Atlas.Um.TeamServerAdministration.Tests
{
    public class AdministrationTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            // The session factory is static, so it is disposed here rather than left to outlive
            // the test.
            SessionFactorySingleton.Factory?.Dispose();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void BackupNowExportsEverySiteAndGoesOnPastOneThatFails()
        {
            var sites = CreateDatabaseWithSites("North", "South");
            var logger = new MessageLogger();
            // Gone is never saved to the database and is placed first, so the backup must keep
            // going after it fails.
            var gone = new Site { Id = Guid.NewGuid(), Name = "Gone" };

            new SimpleSiteBackuper(new SiteSitxExporter(), new ErrorReporter(logger)).DoBackup(_folder, sites.Prepend(gone));

            var files = Directory.GetFiles(_folder, "*.sitx").Select(Path.GetFileName).OrderBy(x => x);
            // Each file is named from the site name, an underscore and the last four characters of
            // its 36-character GUID text. North sorts before South, which matches the order of the
            // sites list.
            Assert.Equal(sites.Select(s => s.Name + "_" + s.Id.ToString().Substring(32) + ".sitx"), files);
            // The failure is logged through ILogger.Error with the intended file path, which
            // starts with the folder followed by Gone_.
            Assert.Contains(logger.Messages, m => m.Contains("Cannot back up the site: " + Path.Combine(_folder, "Gone_")));
        }

        [Fact]
        public void EditingMovesTheBackupTimeAndTakesTheFolderOnlyWhenValid()
        {
            var settings = new ServerSettings { BackupDate = new DateTime(2020, 1, 1, 7, 50, 0), BackupFolder = "/old" };
            var viewModel = new EditServerSettingsViewModel();
            viewModel.Initialize(settings);

            // Hour 22 and minute 05 replace the 7:50 time of day and leave the date 2020-01-01
            // unchanged.
            viewModel.BackupTimeHour = "22";
            viewModel.BackupTimeMinute = "05";
            // While backup is inactive, a relative folder is accepted.
            viewModel.BackupFolder = "relative";
            Assert.Equal((new DateTime(2020, 1, 1, 22, 5, 0), "relative"), (settings.BackupDate, settings.BackupFolder));
            Assert.True(viewModel.HasChanged);

            // An active backup needs a full folder path.
            viewModel.BackupIsActive = true;
            viewModel.BackupFolder = "other";
            // The invalid folder is not written to the settings, which keep "relative"; the view
            // model reports an error instead.
            Assert.Equal("relative", settings.BackupFolder);
            Assert.NotNull(viewModel.Error);
        }

        private List<Site> CreateDatabaseWithSites(params string[] names)
        {
            var path = Path.Combine(_folder, "UM.sdf");
            var configuration = new SqlCeDatabaseConfiguration(path);
            var scripts = new SqlCeUmUpgradeScriptProvider(new UpgradeScriptFactory(new SqlScriptLoader(new SqlScriptPreProcessor(), new ResourceFinderService())));
            // InitializeDatabase works on the UM.sdf file in the test folder, using the upgrade
            // scripts and actions, and returns the session factory kept in the static singleton.
            SessionFactorySingleton.Factory = new DatabaseInitializer(new SqlCe4Engine(path), new PathProvider(path), configuration,
                new DatabaseUpgraderFactory(), scripts, new SqlCeUmUpgradeActionProvider(), new NullLogger()).InitializeDatabase();

            // Sites are built without an Id; the backup test later reads each site's Id, so it
            // relies on Save filling it in.
            var sites = names.Select(name => new Site { Name = name }).ToList();
            using var session = SessionFactorySingleton.Factory.OpenSession();
            using var transaction = session.BeginTransaction();
            sites.ForEach(site => session.Save(site));
            transaction.Commit();
            return sites;
        }

        private class PathProvider(string path) : Atlas.Um.Bul.Common.IDatabasePathProvider
        {
            public string Um10DatabasePath => path;
        }

        private class MessageLogger : NullLogger, ILogger
        {
            public List<string> Messages { get; } = new List<string>();
            /// <summary>
            /// Only errors are recorded: calls through ILogger.Error land here, while any other
            /// logging goes to the inherited NullLogger members.
            /// </summary>
            void ILogger.Error(string message, Exception exception) => Messages.Add(message);
        }
    }
}
