/*
 * Code-behind holding only a constructor that loads this view's XAML markup.
 */
namespace Telerik.VSX.LatestVersionProcessing.Views
{
    public partial class LoginView : Telerik.VSX.WizardEngine.Controls.UI.ThemedUserControl
    {
        public LoginView()
        {
            this.InitializeComponent();
        }
    }
}
