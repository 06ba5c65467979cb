using EnvDTE;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Tracking.Dpl.Word
{
    /// <summary>
    /// A C# or Visual Basic project seen from the word-processing library: its main assembly is
    /// the flow document model.
    /// </summary>
    internal class ProjectWrap : ProjectWrapUIComponentsBase
    {
        private const string FlowAssemblyName = "Telerik.Windows.Documents.Flow";

        public ProjectWrap(Project dteProject)
            : base(dteProject)
        {
        }

        public override bool IsSupportedProject
        {
            get
            {
                return this.ProjectLanguage == ProjectLanguage.CSharp || this.ProjectLanguage == ProjectLanguage.VisualBasic;
            }
        }

        public override string TelerikControlsAssemblyName
        {
            get
            {
                return FlowAssemblyName;
            }
        }

        protected override string MainAssemblyName
        {
            get
            {
                return FlowAssemblyName;
            }
        }
    }
}
