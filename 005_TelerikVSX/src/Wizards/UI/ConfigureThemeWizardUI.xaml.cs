/*
 * Wizard page code-behind whose constructor builds the XAML-declared content and adds no behaviour
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
    public partial class ConfigureThemeWizardUI : ScenarioWizardControl
    {
        public ConfigureThemeWizardUI()
        {
            this.InitializeComponent();
        }
    }
}
