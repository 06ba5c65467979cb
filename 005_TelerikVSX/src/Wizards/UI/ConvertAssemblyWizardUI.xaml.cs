/*
 * Code-behind for a wizard page that just loads its XAML layout.
 */
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
	public partial class ConvertAssemblyWizardUI : ScenarioWizardControl
	{
		public ConvertAssemblyWizardUI()
		{
			this.InitializeComponent();
		}
	}
}
