namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// What is selected in Solution Explorer: the project node itself or an item inside it.
    /// </summary>
    public enum SelectedProjectItemType
    {
        Project,
        Item
    }
}
