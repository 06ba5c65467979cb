/*
 * Wizard page control based on ScenarioWizardControl; its constructor only runs
 * InitializeComponent to load the XAML.
 */
using Telerik.VSX.WizardEngine.Controls.UI;
namespace Telerik.VSX.Wizards.UI
{
	/// <summary>
	/// Interaction logic for UpgradeProjectWizardWarningUI.xaml
	/// </summary>
	public partial class UpgradeProjectWizardWarningUI : ScenarioWizardControl
	{
		public UpgradeProjectWizardWarningUI()
		{
			this.InitializeComponent();
		}
	}
}
