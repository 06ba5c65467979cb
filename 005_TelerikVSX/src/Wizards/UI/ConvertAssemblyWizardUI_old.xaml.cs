/*
 * Code-behind for a wizard page control; the constructor calls InitializeComponent to build the
 * XAML content and nothing else.
 */
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
    /// <summary>
    /// Interaction logic for ConvertAssemblyWizardUI_old.xaml
    /// </summary>
    public partial class ConvertAssemblyWizardUI_old : ScenarioWizardControl
    {
        public ConvertAssemblyWizardUI_old()
        {
            this.InitializeComponent();
        }
    }
}
