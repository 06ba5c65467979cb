using System;
using EnvDTE;

namespace Telerik.VSX.Internal.ProjectManagement
{
    /// <summary>
    /// Finds the project of the first item selected in Solution Explorer.
    /// </summary>
    internal static class ProjectRetriever
    {
        /// <summary>
        /// A selected project is returned as is; a selected item gives the project holding it.
        /// Nothing selected gives null.
        /// </summary>
        public static Project GetFirstSelectedProject(DTE dte)
        {
            if (dte == null || dte.SelectedItems == null || dte.SelectedItems.Count == 0)
            {
                return null;
            }

            // DTE collections are 1-based.
            var selectedItem = dte.SelectedItems.Item(1);
            if (selectedItem.Project != null)
            {
                return selectedItem.Project;
            }

            if (selectedItem.ProjectItem != null)
            {
                return selectedItem.ProjectItem.ContainingProject;
            }

            return null;
        }

        public static Project GetFirstSelectedProject(IServiceProvider serviceProvider)
        {
            var dte = serviceProvider.GetService(typeof(DTE)) as DTE;
            return ProjectRetriever.GetFirstSelectedProject(dte);
        }
    }
}
