/*
 * Writes backup failures to the error log, each prefixed with the local time, ended with a newline
 * and logged with a new empty Exception. Creation and export failures add a second cancel message,
 * but a deletion failure does not, since cleaning carries on.
 */
using ValleVex.Logging;
using System;
using Atlas.Um.Bul.Properties;

namespace Atlas.Um.TeamServerService.Backup
{
    public class ErrorReporter : IErrorReporter
    {
        private readonly ILogger _logger;

        public ErrorReporter(ILogger logger)
        {
            _logger = logger;
        }

        public void AddCannotCreateBackupFolder(string folderName)
        {
            ReportError(Resources.CANNOT_CREATE_BACKUP_FOLDER + ": " + folderName);
            ReportError(Resources.CANCELING_BACKUP);
        }

        public void AddCannotDeleteBackupFolder(string folderName)
        {
            ReportError(Resources.CANNOT_DELETE_BACKUP_FOLDER + ": " + folderName);
        }

        public void AddCannotExportSite(string fileName)
        {
            ReportError(Resources.CANNOT_BACKUP_SITE + ": " + fileName);
            ReportError(Resources.CANCELING_BACKUP);
        }

        private void ReportError(string errorMessage)
        {
            _logger.Error($"{DateTime.Now} - {errorMessage}{Environment.NewLine}", new Exception());
        }
    }
}
