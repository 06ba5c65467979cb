/*
 * Gives a project-type selection wizard page its code-behind, whose only job is loading the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Interop;
using EnvDTE;
using Telerik.VSX.Controls;
using Telerik.VSX.ErrorReporting;


namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// Interaction logic for ProjectTypeSelectorUI.xaml
    /// </summary>
    public partial class ProjectTypeSelectorUI : WizardEngine.Controls.UI.ScenarioWizardControl
    {
		public ProjectTypeSelectorUI()
        {
            this.InitializeComponent();
        }
    }
}
