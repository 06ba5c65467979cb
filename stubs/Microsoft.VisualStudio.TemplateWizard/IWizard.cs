// Stand-in for Microsoft.VisualStudio.TemplateWizard.IWizard (assembly Microsoft.VisualStudio.TemplateWizard):
// the interface Visual Studio calls on a project or item template's wizard while it unfolds the template.
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
    public interface IWizard
    {
        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

        void ProjectFinishedGenerating(Project project);

        void ProjectItemFinishedGenerating(ProjectItem projectItem);

        bool ShouldAddProjectItem(string filePath);

        void BeforeOpeningFile(ProjectItem projectItem);

        void RunFinished();
    }
}
