using System;
using System.IO;
using System.Linq;
using System.Threading;
using Atlas.Um.Bul.Persistence.DatabaseRepositories;
using Atlas.Um.TeamServerService.Backup;
using Atlas.Um.TeamServerService.Settings;
using ValleVex.Io;
using ValleVex.Logging;

namespace Atlas.Um.TeamServerService
{
    /// <summary>
    /// Backs up every site of the database each day at the time of day of the settings'
    /// BackupDate, when the backup is active; settings changed later take effect at the next start.
    /// </summary>
    public class TeamServerService : ITeamServerService
    {
        // The retention of BackupDirectoryCleaner's own example: every day for 7 days, every 7th
        // day for 49 days and every 49th day with no limit.
        private const int Factor = 7;
        private const int Levels = 3;

        private readonly IServerSettingsPersister _serverSettingsPersister;
        private readonly IBackuper _backuper;
        private readonly SiteDatabaseRepository _siteDatabaseRepository;
        private readonly IFileGateway _fileGateway;
        private readonly ILogger _logger;
        private readonly DateTime _startDate = DateTime.Today;
        private ServerSettings _settings;
        private Timer _timer;
        private DateTime _nextBackup;

        public TeamServerService(IServerSettingsPersister serverSettingsPersister, IBackuper backuper,
            SiteDatabaseRepository siteDatabaseRepository, IFileGateway fileGateway, ILogger logger)
        {
            _serverSettingsPersister = serverSettingsPersister;
            _backuper = backuper;
            _siteDatabaseRepository = siteDatabaseRepository;
            _fileGateway = fileGateway;
            _logger = logger;
        }

        /// <summary>
        /// Schedules the daily backup and returns.
        /// </summary>
        public void Run()
        {
            _settings = _serverSettingsPersister.LoadFromFile();
            if (!_settings.BackupIsActive)
            {
                _logger.Information("The backup is not active.");
                return;
            }

            _timer = new Timer(_ => BackupAndScheduleNext());
            ScheduleNextBackup(DateTime.Now);
        }

        private void ScheduleNextBackup(DateTime after)
        {
            _nextBackup = after.Date + _settings.BackupDate.TimeOfDay;
            if (_nextBackup <= after)
            {
                _nextBackup = _nextBackup.AddDays(1);
            }

            _logger.Information($"Next backup at {_nextBackup} into {_settings.BackupFolder}");
            var dueTime = _nextBackup - DateTime.Now;
            _timer.Change(dueTime < TimeSpan.Zero ? TimeSpan.Zero : dueTime, Timeout.InfiniteTimeSpan);
        }

        private void BackupAndScheduleNext()
        {
            var backupTime = _nextBackup;
            try
            {
                Backup(backupTime.Date);
            }
            catch (Exception e)
            {
                _logger.Error("The backup failed.", e);
            }

            ScheduleNextBackup(backupTime);
        }

        private void Backup(DateTime date)
        {
            var sites = _siteDatabaseRepository.GetAll().ToList();
            var firstBackupServiceStartDate = GetFirstBackupServiceStartDate();

            _backuper.DoBackup(sites, _settings.BackupFolder, date, firstBackupServiceStartDate, Factor, Levels);

            var result = _backuper.CheckBackup(_settings.BackupFolder, firstBackupServiceStartDate);
            var message = $"Backup of {sites.Count} sites into {_settings.BackupFolder}: {result}";
            if (result == CheckBackupResultEnum.EverythingIsOk)
            {
                _logger.Information(message);
            }
            else
            {
                _logger.Warning(message);
            }
        }

        /// <summary>
        /// The first backup's folder lies on every level's interval and the last level keeps it
        /// for ever, so the oldest dated folder gives the day the backups started; with none yet,
        /// the day this service started.
        /// </summary>
        private DateTime GetFirstBackupServiceStartDate()
        {
            if (!_fileGateway.DirectoryExists(_settings.BackupFolder))
            {
                return _startDate;
            }

            return _fileGateway.GetDirectories(_settings.BackupFolder)
                .Select(directory => DateTime.TryParse(Path.GetFileName(directory), out var date) ? date : _startDate)
                .Append(_startDate)
                .Min();
        }
    }
}
