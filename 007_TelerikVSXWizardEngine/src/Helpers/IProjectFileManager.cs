namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Copies files into a project and removes them, keeping the project's items in step.
    /// </summary>
    public interface IProjectFileManager
    {
        string CopyFile(string sourceFilePath, string projectRelativeFolderPath);

        bool CheckIfLocked(string projectRelativePath);

        bool ProjectDirectoryExists(string projectRelativePath);

        void EnsureProjectItemDeleted(string projectRelativePath);
    }
}
