using System.Collections.Generic;
using EnvDTE;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// Finds a project's items by their paths relative to the project folder.
    /// </summary>
    public interface IProjectFileLocator
    {
        ProjectItem GetProjectItemForPath(string projectRelativePath);

        IList<string> GetProjectItemNames(string projectRelativePath);

        IEnumerable<string> GetAllProjectItemPaths(string projectRelativePath);

        string GetProjectRelativeContainingDir(string fullFilePath);
    }
}
