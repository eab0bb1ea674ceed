/*
 * Backs up sites into a folder named after the current date and grades how recent the existing
 * backups are. DoBackup creates the dated folder, exports each site into it as a .sitx file and,
 * only after every export succeeds, passes the root to the directory cleaner. A failed export
 * deletes the whole dated folder and skips cleaning, so older backups are not pruned after a
 * failed run. Failures are reported rather than thrown, except from that rollback delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValleVex.Extensions;
using ValleVex.Io;
using Atlas.Um.Bul.Entities;
using Atlas.Um.Bul.ImportExport.Sites.Sitx_trunk;

namespace Atlas.Um.TeamServerService.Backup
{
    public enum CheckBackupResultEnum
    {
        EverythingIsOk,
        BackupNotSetup,
        NoBackupFound,
        LatestBackupTooOld,
        BackupDirectoryNotFound
    }

    public class Backuper : IBackuper
    {
        private readonly IFileGateway _fileGateway;
        private readonly ISiteSitxExporter _siteExporter;
        private readonly IErrorReporter _errorReporter;
        private readonly IBackupDirectoryCleaner _backupDirectoryCleaner;

        public Backuper(IFileGateway fileGateway, ISiteSitxExporter sitxExporter, IErrorReporter errorReporter, IBackupDirectoryCleaner backupDirectoryCleaner)
        {
            _fileGateway = fileGateway;
            _siteExporter = sitxExporter;
            _errorReporter = errorReporter;
            _backupDirectoryCleaner = backupDirectoryCleaner;
        }

        /// <summary>
        /// Each step runs only if the step before it succeeded. The cleaner receives the same dates
        /// and retention settings that were passed in.
        /// </summary>
        public void DoBackup(IEnumerable<Site> sitesToBackup, string backupRoot, DateTime currentDate, DateTime firstBackupServiceStartDate, int factor, int levels)
        {
            if (TryCreateBackupDirectory(backupRoot, currentDate))
            {
                if (ExportAllSites(sitesToBackup, backupRoot, currentDate))
                {
                    _backupDirectoryCleaner.CleanBackupDirectory(backupRoot, currentDate, firstBackupServiceStartDate, factor, levels);
                }
            }
        }

        /// <summary>
        /// Ages are measured against DateTime.Now, and a folder date parses to midnight. With no
        /// folders, a start date at most one whole day back still counts as OK. A newest folder
        /// whose midnight lies 47 hours back gives Days 1 and passes, but at 48 hours Days is 2 and
        /// it is too old.
        /// </summary>
        public CheckBackupResultEnum CheckBackup(string backupRoot, DateTime firstBackupStartDate)
        {
            try
            {
                var backupDirectoryNames = GetBackupDirectoryNamesAsSortedDates(backupRoot);

                if (backupDirectoryNames.Count == 0)
                {
                    if (DateTime.Now.Subtract(firstBackupStartDate).Days > 1)
                    {
                        return CheckBackupResultEnum.NoBackupFound;
                    }
                }

                if (backupDirectoryNames.Count > 0)
                {
                    if (DateTime.Now.Subtract(backupDirectoryNames.Last()).Days >= 2)
                    {
                        return CheckBackupResultEnum.LatestBackupTooOld;
                    }
                }

                return CheckBackupResultEnum.EverythingIsOk;
            }
            catch (DirectoryNotFoundException)
            {
                // A missing backup root gets its own result, while every other listing failure
                // falls to NoBackupFound below.
                return CheckBackupResultEnum.BackupDirectoryNotFound;
            }
            catch
            {
                return CheckBackupResultEnum.NoBackupFound;
            }
        }

        /// <summary>
        /// Stops at the first site that fails, so the sites after it are not attempted.
        /// </summary>
        private bool ExportAllSites(IEnumerable<Site> sitesToBackup, string backupRoot, DateTime currentDate)
        {
            foreach (var site in sitesToBackup)
            {
                if (!TryExportSite(site, backupRoot, currentDate))
                {
                    RemoveCurrentBackup(backupRoot, currentDate);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// This call is not wrapped in a try, so an exception from this delete propagates out of
        /// DoBackup.
        /// </summary>
        private void RemoveCurrentBackup(string backupRoot, DateTime currentDate)
        {
            // Recursive delete, so files already written into today's folder are removed with it.
            _fileGateway.DeleteFolder(Path.Combine(backupRoot, currentDate.ToIso8601Date()), true, false);
        }

        private bool TryExportSite(Site site, string backupRoot, DateTime currentDate)
        {
            var fileName = GetFileName(site, backupRoot, currentDate);
            try
            {

                _siteExporter.Export(site.Id, fileName);
            }
            catch
            {
                _errorReporter.AddCannotExportSite(fileName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// An existing folder for today is reused rather than treated as an error, so a second run
        /// on the same date writes into it.
        /// </summary>
        private bool TryCreateBackupDirectory(string backupRoot, DateTime currentDate)
        {
            var backupDirectory = Path.Combine(backupRoot, currentDate.ToIso8601Date());

            try
            {
                if (!_fileGateway.DirectoryExists(backupDirectory))
                {
                    _fileGateway.CreateDirectory(backupDirectory);
                }
            }
            catch (Exception)
            {
                _errorReporter.AddCannotCreateBackupFolder(backupDirectory);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: a site named North whose id ends in 3f9c becomes
        /// root/date/North_date_3f9c.sitx, with both dates taken from ToIso8601Date.
        /// </summary>
        private string GetFileName(Site site, string backupRoot, DateTime currentDate)
        {
            return Path.Combine(backupRoot, $"{currentDate.ToIso8601Date()}", $"{site.Name}_{currentDate.ToIso8601Date()}_{GetShortSiteId(site.Id)}.sitx");
        }

        private string GetShortSiteId(Guid id)
        {
            var siteId = id.ToString();
            // Guid.ToString() gives 36 characters, so this is always the last four hex digits of
            // the id.
            return siteId.Substring(siteId.Length - 4);
        }

        private List<DateTime> GetBackupDirectoryNamesAsSortedDates(string backupRoot)
        {
            var directories = _fileGateway.GetDirectories(backupRoot);
            var directoryNames = GetDirectoryNamesAsDateTime(directories);
            directoryNames.Sort();

            return directoryNames;
        }

        private List<DateTime> GetDirectoryNamesAsDateTime(IEnumerable<string> directories)
        {
            var backupDirectories = new List<DateTime>();

            foreach (var directory in directories)
            {
                var directoryName = Path.GetFileName(directory);
                // Names that do not parse as dates are skipped, so stray folders neither count as
                // backups nor affect the age check.
                if (DateTime.TryParse(directoryName, out _))
                {
                    backupDirectories.Add(DateTime.Parse(directoryName));
                }
            }

            return backupDirectories;
        }
    }
}
