/*
 * Code-behind for a wizard page control; the constructor only calls InitializeComponent to build
 * the XAML-declared content, with no further logic.
 */
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
    /// <summary>
    /// Interaction logic for ConfigureAssemblyWizardUI_old.xaml
    /// </summary>
    public partial class ConfigureAssemblyWizardUI_old : ScenarioWizardControl
    {
        public ConfigureAssemblyWizardUI_old()
        {
            this.InitializeComponent();
        }
    }
}
