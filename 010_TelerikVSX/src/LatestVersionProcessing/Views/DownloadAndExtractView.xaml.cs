/*
 * Code-behind for a themed XAML user control; it adds nothing beyond loading its markup.
 */
namespace Telerik.VSX.LatestVersionProcessing.Views
{
    public partial class DownloadAndExtractView : Telerik.VSX.WizardEngine.Controls.UI.ThemedUserControl
    {
        public DownloadAndExtractView()
        {
            this.InitializeComponent();
        }
    }
}
