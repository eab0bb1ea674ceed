/*
 * Contract for pruning dated backup folders, which Backuper calls after a fully successful export.
 */
using System;

namespace Atlas.Um.TeamServerService.Backup
{
    public interface IBackupDirectoryCleaner
    {
        void CleanBackupDirectory(string backupRoot, DateTime currentDate, DateTime firstBackupServiceStartDate, int factor, int levels);
    }
}
