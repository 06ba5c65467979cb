/*
 * Code-behind for a wizard page control derived from ScenarioWizardControl; its constructor loads
 * the page's XAML markup through InitializeComponent.
 */
namespace Telerik.VSX.Wizards.UI
{
	using System.Windows;
	using System.Windows.Controls;
    using Telerik.VSX.WizardEngine.Controls.UI;
	
	/// <summary>
	/// Interaction logic for ConfigureAssemblyWizardUI.xaml.
	/// </summary>
	public partial class ConfigureAssemblyWizardUI : ScenarioWizardControl
	{
        public ConfigureAssemblyWizardUI()
		{
			this.InitializeComponent();
		}
	}
}
