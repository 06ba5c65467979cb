/*
 * Wizard page code-behind whose constructor only builds its XAML-declared visual content.
 */
using System.Windows;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Wizards.UI
{
    public partial class NetCoreAnalysePageUI : ScenarioWizardControl
    {
        public NetCoreAnalysePageUI()
        {
            InitializeComponent();
		}
    }
}
