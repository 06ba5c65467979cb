using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// The view of the target framework check; it shows a warning when the chosen distribution
    /// does not suit the framework.
    /// </summary>
    public interface ITargetFrameworkCheckerUI : IWizardControlUI
    {
        void ShowWarning(string warningText);
    }
}
