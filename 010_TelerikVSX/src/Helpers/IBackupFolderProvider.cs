namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Gives the folder a project's backup is copied to.
    /// </summary>
    public interface IBackupFolderProvider
    {
        string GetFolder(string backupFolder, string projectFolderName);
    }
}
