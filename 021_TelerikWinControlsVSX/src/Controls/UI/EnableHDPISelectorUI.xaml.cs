/*
 * Code-behind for a wizard page control; its constructor only loads the layout defined in XAML.
 */
using System.Windows;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.WinControls.VSX.Controls.UI
{
    /// <summary>
    /// Interaction logic for EnableHDPISelectorUI.xaml
    /// </summary>
    public partial class EnableHDPISelectorUI : ScenarioWizardControl
    {
        public EnableHDPISelectorUI()
        {
            InitializeComponent();
        }
    }
}
