/*
 * Toolbox step view model that supplies a distribution chooser bound to the current wizard
 * context.
 */
using Telerik.VSX.ViewModels;
using Telerik.VSX.Wizards.ViewModels;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
	internal class ToolboxWizardViewModel : Telerik.VSX.Wizards.ViewModels.ToolboxWizardViewModel
	{
		protected override DistributionChooserToolboxViewModel CreateDistributionChooserToolboxViewModel()
		{
			return new WFDistributionChooserToolboxViewModel(this.WizardContext);
		}
	}
}
