/*
 * A scenario wizard control that shows a warning text. Callers set the text with SetWarning and
 * show or hide it with SetVisibility or the write-only Visible property.
 */
using System.Windows;

namespace Telerik.VSX.WizardEngine.Controls.UI
{
    /// <summary>
    /// Interaction logic for AdditionalWarning.xaml
    /// </summary>
    public partial class AdditionalWarning : ScenarioWizardControl
    {
        public AdditionalWarning()
        {
            InitializeComponent();
        }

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
            // Collapsed frees the layout space while hidden.
            Visibility = shouldShowUI ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
