/*
 * Empty view model whose type only serves as a wizard control model, with no members.
 */
using Telerik.VSX;
using Telerik.VSX.Wizards.UI;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    internal class UpgradeProjectWizardWarningViewModel : ViewModelBase, IWizardControlModel
    { }
}
