namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Lets the user pick a folder.
    /// </summary>
    public interface IFolderSelector
    {
        void SetPreselectedPath(string preselectedPath);

        string SelectFolder();
    }
}
