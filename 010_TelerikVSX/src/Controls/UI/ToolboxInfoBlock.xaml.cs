/*
 * Code-behind for a scenario wizard control that only loads its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    public partial class ToolboxInfoBlock : ScenarioWizardControl
    {
        public ToolboxInfoBlock()
        {
            InitializeComponent();
        }
    }
}
