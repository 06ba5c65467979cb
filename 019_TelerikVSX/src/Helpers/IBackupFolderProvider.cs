namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Names the folder a project is backed up to.
    /// </summary>
    public interface IBackupFolderProvider
    {
        string GetFolder(string backupFolder, string projectFolderName);
    }
}
