namespace Telerik.VSX.Wizards.UI
{
    using System.Windows.Controls;
	using Telerik.VSX.WizardEngine.Controls.UI;
	
	/// <summary>
	/// Interaction logic for UpgradeProjectWizardUI.xaml.
	/// </summary>
	public partial class UpgradeProjectWizardUI : ScenarioWizardControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UpgradeProjectWizardUI"/> class.
		/// </summary>
		public UpgradeProjectWizardUI()
		{
			// Loads the paired XAML; the page has no content until this runs.
			this.InitializeComponent();
		}
	}
}
