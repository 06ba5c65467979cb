/*
 * A labeled text entry for a scenario wizard. Title sets the label after converting WinForms-style
 * accelerator markers for WPF, and Value reads and writes the text box directly.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.WizardEngine.Controls
{
    /// <summary>
    /// Interaction logic for TextBox.xaml
    /// </summary>
    public partial class TextBox : ScenarioWizardControl
    {
        private string title;

        public TextBox()
        {
            InitializeComponent();
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                 // The untranslated title is stored, so the getter returns exactly what was set.
                 this.title = value;
                 this.radLabel1.Text = WinFormsToWpfAcceleratorTranslator.TranslateAccelerators(title);
            }
        }

        public string Value
        {
            get
            {
                return radTextBox1.Text;
            }
            set
            {
                radTextBox1.Text = value;
            }
        }
    }
}
