/*
 * Prunes dated backup folders under a backup root using tiered retention. Folder names that parse
 * as dates are sorted, and a list of levels is built from factor and levels. A date is kept only
 * if some level both falls on it, counting days from the first service start, and still holds it
 * within that level's keep window. Every other date is deleted, and each failed delete is reported
 * while the rest carry on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValleVex.Extensions;
using ValleVex.Io;

namespace Atlas.Um.TeamServerService.Backup
{
    public class BackupDirectoryCleaner : IBackupDirectoryCleaner
    {
        private readonly IFileGateway _fileGateway;
        private readonly IErrorReporter _errorReporter;

        public BackupDirectoryCleaner(IFileGateway fileGateway, IErrorReporter errorReporter)
        {
            _fileGateway = fileGateway;
            _errorReporter = errorReporter;
        }

        /// <summary>
        /// With levels of zero no level exists, so Any returns false and every dated folder is
        /// deleted. The Contains check stops a date being deleted twice when two folder names parse
        /// to the same date.
        /// </summary>
        public void CleanBackupDirectory(string backupRoot, DateTime currentDate, DateTime firstBackupServiceStartDate,
            int factor, int levels)
        {
            var backupDirectoryNames = GetBackupDirectoryNamesAsSortedDates(backupRoot);
            var backupDatesToRemove = new List<DateTime>();
            var backupIntervals = CalculateBackupLevels(factor, levels);

            foreach (var backupDirectoryName in backupDirectoryNames)
            {
                if (!IsDateWithinIntervals(backupIntervals, backupDirectoryName, currentDate,
                        firstBackupServiceStartDate) &&
                    !backupDatesToRemove.Contains(backupDirectoryName))
                {
                    backupDatesToRemove.Add(backupDirectoryName);
                }
            }

            backupDatesToRemove.ForEach(date => TryDeleteFolder(backupRoot, date));
        }

        /// <summary>
        /// Level i has an interval of factor^i days and keeps factor intervals, which is
        /// factor^(i+1) days. Example: factor 2 and levels 3 give intervals 1, 2 and 4, keeping 2,
        /// 4 and 8 days.
        /// </summary>
        private static List<BackupLevel> CalculateBackupLevels(int factor, int levels)
        {
            var backupLevels = new List<BackupLevel>();

            for (var i = 0; i < levels; i++)
            {
                backupLevels.Add(new BackupLevel((int) Math.Pow(factor, i), factor));
            }

            return backupLevels;
        }

        private List<DateTime> GetBackupDirectoryNamesAsSortedDates(string backupRoot)
        {
            var directories = _fileGateway.GetDirectories(backupRoot);
            var directoryNames = GetDirectoryNamesAsDateTime(directories);
            directoryNames.Sort();

            return directoryNames;
        }

        /// <summary>
        /// Rebuilds the path from the date through ToIso8601Date, the same naming Backuper uses
        /// when it creates folders. A failure is reported instead of thrown, so the remaining
        /// deletions still run.
        /// </summary>
        private void TryDeleteFolder(string backupRoot, DateTime folderDate)
        {
            var backupDirectory = Path.Combine(backupRoot, folderDate.ToIso8601Date());

            try
            {
                _fileGateway.DeleteFolder(backupDirectory, true, false);
            }
            catch
            {
                _errorReporter.AddCannotDeleteBackupFolder(backupDirectory);
            }
        }

        private List<DateTime> GetDirectoryNamesAsDateTime(IEnumerable<string> directories)
        {
            var backupDirectories = new List<DateTime>();

            foreach (var directory in directories)
            {
                // Only the last path segment is parsed, and names that are not dates are skipped,
                // so they are never deleted.
                if (DateTime.TryParse(Path.GetFileName(directory), out var directoryDate))
                {
                    backupDirectories.Add(directoryDate);
                }
            }

            return backupDirectories;
        }

        private bool IsDateWithinIntervals(List<BackupLevel> backupLevels, DateTime currentBackupDate,
            DateTime currentDate, DateTime firstBackupServiceStartDate)
        {
            return backupLevels.Any(level => IsBackupOnIntervall(level, currentBackupDate, firstBackupServiceStartDate) &&
                                             IsBackupInDaysToKeep(backupLevels, level, currentBackupDate, currentDate));
        }

        private bool IsBackupOnIntervall(BackupLevel level, DateTime currentBackupDate,
            DateTime firstBackupServiceStartDate)
        {
            // Days is the whole-day part of the span. Example: a backup 6 days after the first
            // start falls on intervals 1 and 2 but not on 4.
            return currentBackupDate.Subtract(firstBackupServiceStartDate).Days % level.BackupInterval == 0;
        }

        private bool IsBackupInDaysToKeep(List<BackupLevel> backupLevels, BackupLevel level, DateTime currentBackupDate,
            DateTime currentDate)
        {
            if (LastLevelKeepsIndefinite(backupLevels, level))
            {
                return true;
            }

            // The backup is kept while its age in whole days is below the window: with 4 days to
            // keep, ages 0 to 3 survive.
            return currentDate.Subtract(currentBackupDate).Days < level.NumberOfDaysToKeep;
        }

        /// <summary>
        /// With more than one level, anything the last level falls on is kept forever, but a single
        /// level still applies its window. Example with factor 2 and levels 3: a backup at day 8
        /// that is 12 days old fails levels 1 and 2 by age but is kept by level 4.
        /// </summary>
        private bool LastLevelKeepsIndefinite(List<BackupLevel> backupLevels, BackupLevel level)
        {
            return backupLevels.Count != 1 && level == backupLevels.Last();
        }

        private class BackupLevel
        {
            public BackupLevel(int backupInterval, int numberOfIntervalsToKeep)
            {
                BackupInterval = backupInterval;
                NumberOfIntervalsToKeep = numberOfIntervalsToKeep;
            }

            public int BackupInterval { get; set; }
            public int NumberOfIntervalsToKeep { get; set; }

            public int NumberOfDaysToKeep
            {
                get { return NumberOfIntervalsToKeep * BackupInterval; }
            }
        }
    }
}
