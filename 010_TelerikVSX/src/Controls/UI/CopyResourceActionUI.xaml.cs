/*
 * Code-behind for a scenario wizard control; the constructor only builds the markup-defined visual
 * tree through InitializeComponent, with no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// Interaction logic for CopyResourceActionUI.xaml
    /// </summary>
    public partial class CopyResourceActionUI : ScenarioWizardControl
    {
        public CopyResourceActionUI()
        {
            InitializeComponent();
        }
    }
}
