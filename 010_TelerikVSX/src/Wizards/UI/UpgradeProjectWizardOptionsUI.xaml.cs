/*
 * Code-behind whose constructor loads the XAML layout of this ScenarioWizardControl-based wizard
 * page.
 */
using Telerik.VSX.WizardEngine.Controls.UI;
namespace Telerik.VSX.Wizards.UI
{
	/// <summary>
	/// Interaction logic for UpgradeProjectWizardOptionsUI.xaml
	/// </summary>
	public partial class UpgradeProjectWizardOptionsUI : ScenarioWizardControl
	{
		public UpgradeProjectWizardOptionsUI()
		{
			this.InitializeComponent();
		}
	}
}
