using System;
using System.IO;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Names a project's backup folder after the project's folder and the time of the backup, so
    /// each backup gets a folder of its own.
    /// </summary>
    public class BackupFolderProvider : IBackupFolderProvider
    {
        internal const string BackupFolderNameFormat = "{0}_Backup_{1:yyyyMMdd_HHmmss}";

        public string GetFolder(string backupFolder, string projectFolderName)
        {
            var folderName = string.Format(BackupFolderNameFormat, projectFolderName, DateTime.Now);
            return Path.Combine(backupFolder ?? string.Empty, folderName);
        }
    }
}
