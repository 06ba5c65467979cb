using System;
using System.IO;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Names the folder a project is backed up to: the project folder's name, "_Backup_" and the
    /// time of the backup, under the given folder.
    /// </summary>
    public class BackupFolderProvider : IBackupFolderProvider
    {
        private const string BackupFolderNameFormat = "{0}_Backup_{1:yyyyMMdd_HHmmss}";

        /// <summary>
        /// For example "C:\Backups" and "App" give "C:\Backups\App_Backup_20130305_142501"; an
        /// empty folder gives the name alone.
        /// </summary>
        public string GetFolder(string backupFolder, string projectFolderName)
        {
            string folderName = string.Format(BackupFolderNameFormat, projectFolderName, DateTime.Now);
            return Path.Combine(backupFolder, folderName);
        }
    }
}
