/*
 * Wizard page code-behind: a ScenarioWizardControl whose constructor builds the element tree
 * declared in its paired XAML file through InitializeComponent.
 */
namespace Telerik.VSX.Wizards.UI
{
	using System.Windows;
    using System.Windows.Controls;
    using Telerik.VSX.WizardEngine.Controls.UI;
	using Telerik.VSX.ViewModels;

	/// <summary>
	/// Interaction logic for ConfigureThemeWizardUI.xaml.
	/// </summary>
	public partial class ConfigureThemeWizardUI : ScenarioWizardControl
	{
		
		public ConfigureThemeWizardUI()
		{
			this.InitializeComponent();
		}
	}
}
