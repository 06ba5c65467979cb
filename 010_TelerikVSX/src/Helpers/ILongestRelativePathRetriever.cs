using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Finds the longest path of a file relative to its project's folder.
    /// </summary>
    public interface ILongestRelativePathRetriever
    {
        string GetLongestRelativePath(IProjectWrapUIComponents project);
    }
}
