/*
 * Code-behind for the new-project wizard control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.WinControls.VSX.Wizards.UI
{
    public partial class NewProjectWizardUI : ScenarioWizardControl
    {
        public NewProjectWizardUI()
        {
            InitializeComponent();
        }
	}
}
