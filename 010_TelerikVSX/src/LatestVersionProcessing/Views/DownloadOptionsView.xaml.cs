/*
 * Code-behind whose constructor only builds the control from its XAML through InitializeComponent.
 */
namespace Telerik.VSX.LatestVersionProcessing.Views
{
    public partial class DownloadOptionsView : Telerik.VSX.WizardEngine.Controls.UI.ThemedUserControl
    {
        public DownloadOptionsView()
        {
            this.InitializeComponent();
        }
    }
}
