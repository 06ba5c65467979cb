/*
 * Code-behind for a wizard step control derived from ScenarioWizardControl; its constructor only
 * loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.WinControls.VSX.Wizards.UI
{
	public partial class ConfigureSettingsWizardUI : ScenarioWizardControl
    {
		#region Initialization
        public ConfigureSettingsWizardUI()
        {
            InitializeComponent();
        }
		#endregion
	}
}
