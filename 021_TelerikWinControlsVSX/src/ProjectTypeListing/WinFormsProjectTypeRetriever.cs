using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.ProjectTypeListing
{
    /// <summary>
    /// Tells whether a project is a Windows Forms project of a language the suite supports: a C# or
    /// Visual Basic project that references the Windows Forms assembly.
    /// </summary>
    internal class WinFormsProjectTypeRetriever
    {
        private readonly IProjectWrap project;

        public WinFormsProjectTypeRetriever(IProjectWrap project)
        {
            this.project = project;
        }

        public bool IsSupported()
        {
            var language = this.project.ProjectLanguage;
            if (language != ProjectLanguage.CSharp && language != ProjectLanguage.VisualBasic)
            {
                return false;
            }

            return this.project.GetAssemblyReference(ConfigurationConstants.WinFormsAssemblyName) != null;
        }
    }
}
