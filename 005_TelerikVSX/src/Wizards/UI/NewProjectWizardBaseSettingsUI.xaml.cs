/*
 * Code-behind for a wizard settings page whose constructor only builds the layout declared in
 * XAML.
 */
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
	/// <summary>
	/// Interaction logic for NewProjectWizardBaseSettingsUI.xaml
	/// </summary>
	public partial class NewProjectWizardBaseSettingsUI : ScenarioWizardControl
	{
		public NewProjectWizardBaseSettingsUI()
		{
			this.InitializeComponent();
		}
	}
}
