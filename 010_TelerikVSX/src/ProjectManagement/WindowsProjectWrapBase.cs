/*
 * Windows project wrap whose project folder path is the DTE project's FullPath property, turned
 * into a string with ToString; all other behaviour comes from the base class.
 */
using EnvDTE;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.ProjectManagement
{
	internal abstract class WindowsProjectWrapBase : ProjectWrapUIComponentsBase
	{
        public WindowsProjectWrapBase(Project dteProject)
            : base(dteProject)
        {
        }

        public override string ProjectFolderPath
        {
            get
            {
                var fullPath = (ProjectWrapBase.GetProjectProperty(this.DteProject, "FullPath")).ToString();
                return fullPath;
            }
        }
	}
}
