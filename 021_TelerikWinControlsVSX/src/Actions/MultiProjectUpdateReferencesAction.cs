using Telerik.VSX.Actions;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.WinControls.VSX.Actions
{
    /// <summary>
    /// Performs References Update operation for multiple projects.
    /// </summary>
    internal class MultiProjectUpdateReferencesAction : MultiProjectUpdateReferencesActionBase<AdvancedUpdateReferencesAction>
    {
    }
}
