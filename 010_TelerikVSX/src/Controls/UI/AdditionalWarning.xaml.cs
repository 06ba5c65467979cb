/*
 * WPF code-behind for a warning text block whose visibility is driven by a bool.
 */
using Telerik.VSX.WizardEngine.Controls.UI;

namespace Telerik.VSX.Controls.UI
{
    /// <summary>
    /// Interaction logic for AdditionalWarning.xaml
    /// </summary>
    public partial class AdditionalWarning : ScenarioWizardControl
    {
        public AdditionalWarning()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Write-only; it just forwards to SetVisibility.
        /// </summary>
        public bool Visible
        {
            set
            {
                this.SetVisibility(value);
            }
        }

        public void SetWarning(string text)
        {
            this.lblWarning.Text = text;
        }

        public void SetVisibility(bool shouldShowUI)
        {
            // Uses Collapsed rather than Hidden, so the hidden warning gives up its space in the
            // layout.
            this.Visibility = shouldShowUI
                              ?
                                  System.Windows.Visibility.Visible
                              :
                                  System.Windows.Visibility.Collapsed;
        }
    }
}
