namespace Telerik.VSX.ProjectConfiguration
{
    /// <summary>
    /// Checks project files out of source control before they are changed.
    /// </summary>
    public interface IProjectItemSccOperator
    {
        void EnsureItemCheckedOut(string itemFullPath);

        bool CheckItemUnderSourceControl(string itemFullPath);
    }
}
