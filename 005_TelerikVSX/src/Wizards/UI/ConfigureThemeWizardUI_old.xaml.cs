/*
 * Wizard page code-behind; its only work is the constructor building the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
    public partial class ConfigureThemeWizardUI_old : ScenarioWizardControl
    {
        public ConfigureThemeWizardUI_old()
        {
            this.InitializeComponent();
        }
    }
}
