using Telerik.VSX.WizardEngine.Controls.UI;
namespace Telerik.VSX.Wizards.UI
{
	/// <summary>
	/// Interaction logic for ConvertAssemblyWizardUI.xaml
	/// </summary>
	public partial class ConvertAssemblyWizardUI : ScenarioWizardControl
	{
		public ConvertAssemblyWizardUI()
		{
			// Loads the paired XAML; it must run before any content is used.
			this.InitializeComponent();
		}
	}
}
