/*
 * Contract for running a dated backup of sites and for grading the backup root's state,
 * implemented by Backuper.
 */
using System;
using System.Collections.Generic;
using Atlas.Um.Bul.Entities;

namespace Atlas.Um.TeamServerService.Backup
{
    public interface IBackuper
    {
        void DoBackup(IEnumerable<Site> sitesToBackup, string backupRoot, DateTime currentDate, DateTime firstBackupServiceStartDate, int factor, int levels);
        CheckBackupResultEnum CheckBackup(string backupRoot, DateTime firstBackupStartDate);
    }
}
