/*
 * Wizard page view model that adds no state or behaviour to its base class.
 */
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    class NetCoreConvertWarningViewModel : ViewModelBase, IWizardControlModel
    {
        public NetCoreConvertWarningViewModel()
        {
        }
    }
}
