/*
 * Wizard page derived from ScenarioWizardControl; construction calls InitializeComponent so the
 * controls declared in the XAML exist.
 */
namespace Telerik.VSX.Wizards.UI
{	
	using Telerik.WizardFramework.ScenarioDriven;
	using Telerik.VSX.Models;
	using Telerik.VSX.WizardEngine.Controls.UI;

	/// <summary>
	/// Interaction logic for ToolboxWizardUI.xaml.
	/// </summary>
	public partial class ToolboxWizardUI : ScenarioWizardControl
	{
		public ToolboxWizardUI()
		{
			this.InitializeComponent();
		}
	}
}
