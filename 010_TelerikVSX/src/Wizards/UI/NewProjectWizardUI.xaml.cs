/*
 * Creates a ScenarioWizardControl page whose constructor loads the matching XAML markup via
 * InitializeComponent.
 */
namespace Telerik.VSX.Wizards.UI
{
    using System.Windows.Controls;
	using Telerik.VSX.WizardEngine.Controls.UI;
	
	/// <summary>
	/// Interaction logic for NewProjectWizardUI.xaml.
	/// </summary>
	public partial class NewProjectWizardUI : ScenarioWizardControl
	{
		public NewProjectWizardUI()
		{
			this.InitializeComponent();
		}
	}
}
