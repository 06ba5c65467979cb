/*
 * Code-behind that keeps the warning text, picture and panel collapsed until ShowWarning fills in
 * the text and makes all three visible. Nothing here hides them again once shown.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    public partial class TargetFrameworkCheckerUI : ScenarioWizardControl, ITargetFrameworkCheckerUI
    {
        public TargetFrameworkCheckerUI()
        {
            this.InitializeComponent();
            // All three elements start collapsed, so a checker that never calls ShowWarning
            // displays nothing.
            this.warningLabel.Visibility = Visibility.Collapsed;
            this.warningPicture.Visibility = Visibility.Collapsed;
            this.radPanel1.Visibility = Visibility.Collapsed;
        }

        public void ShowWarning(string warningText)
        {
            this.warningLabel.Text = warningText;
            this.warningLabel.Visibility = Visibility.Visible;
            this.warningPicture.Visibility = Visibility.Visible;
            this.radPanel1.Visibility = Visibility.Visible;
        }
    }
}
