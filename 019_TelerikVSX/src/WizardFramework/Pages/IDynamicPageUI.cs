using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework.UI;

namespace Telerik.VSX.WizardFramework.Pages
{
    /// <summary>
    /// The view of a page built from a scenario page's fields.
    /// </summary>
    internal interface IDynamicPageUI : IScenarioPageUI
    {
        void AddControl(IWizardControl control);
    }
}
