using System.Collections.Generic;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Checks that the projects can be backed up under a folder.
    /// </summary>
    public interface IBackupFolderValidator
    {
        bool IsValid(string path, IList<IProjectWrapUIComponents> projects);
    }
}
