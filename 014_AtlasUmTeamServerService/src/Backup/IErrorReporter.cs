/*
 * Receives backup failures by kind: folder creation, folder deletion and site export.
 */
namespace Atlas.Um.TeamServerService.Backup
{
    public interface IErrorReporter
    {
        void AddCannotCreateBackupFolder(string folderName);
        void AddCannotDeleteBackupFolder(string folderName);
        void AddCannotExportSite(string fileName);
    }
}
