using Telerik.CommonInstaller.ControlPanel.Dialogs;
using Telerik.VSX.LatestVersionProcessing.ViewModels;

namespace Telerik.VSX.LatestVersionProcessing.UI
{
    /// <summary>
    /// Shows the privacy agreement dialog modally; the view model holds the user's answer after it
    /// closes.
    /// </summary>
    public class PrivacyAgreementDialogService : IPrivacyAgreementDialogService
    {
        public void ShowPrivacyAgreementDialog(IPrivacyAgreementDialogViewModel viewModel)
        {
            var dialog = PrivacyAgreementDialog.Create(viewModel);
            dialog.ShowDialog();
        }
    }
}
