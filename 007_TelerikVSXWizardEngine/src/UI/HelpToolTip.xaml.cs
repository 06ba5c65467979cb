/*
 * A themed user control that shows a tooltip title and message in its lblTitle and lblMessage text
 * blocks, and can be shown or hidden through Visible.
 */
using Telerik.VSX.WizardEngine.Configuration;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.VSX.WizardEngine.UI
{
    /// <summary>
    /// Interaction logic for HelpToolTip.xaml
    /// </summary>
    public partial class HelpToolTip : Telerik.VSX.WizardEngine.Controls.UI.ThemedUserControl
    {
        public HelpToolTip()
        {
            this.InitializeComponent();
        }

        public string Title
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
            }
        }

        /// <summary>
        /// True only while Visibility is Visible; setting false uses Collapsed, so the hidden
        /// tooltip also gives up its layout space.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.Visibility == System.Windows.Visibility.Visible;
            }
            set
            {
                this.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public void SetMessage(string message)
        {
            this.lblMessage.Text = message;
        }
    }
}
