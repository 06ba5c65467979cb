using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace Telerik.VSX.VSPackage
{
    /// <summary>
    /// Base of the template wizards: Visual Studio calls it while it unfolds a project or item
    /// template. Every step does nothing unless a subclass overrides it.
    /// </summary>
    public abstract class WizardBase : IWizard
    {
        public abstract void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

        public virtual void ProjectFinishedGenerating(Project project)
        {
        }

        public virtual void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public virtual void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public virtual void RunFinished()
        {
        }

        bool IWizard.ShouldAddProjectItem(string filePath)
        {
            return this.ShouldAddProjectItem(filePath);
        }

        /// <summary>
        /// Decides whether a file of the template is added to the project; by default every file
        /// is.
        /// </summary>
        protected virtual bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }
    }
}
