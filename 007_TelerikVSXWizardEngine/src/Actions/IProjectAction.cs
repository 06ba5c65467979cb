using Telerik.VSX.Internal.ProjectManagement;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Actions
{
    /// <summary>
    /// An action that can run against a given project, so that one action serves many projects.
    /// </summary>
    public interface IProjectAction
    {
        void Execute(IWizardContext wizardContext, IPropertyDataDictionary arguments, IProjectWrap projectWrap);
    }
}
