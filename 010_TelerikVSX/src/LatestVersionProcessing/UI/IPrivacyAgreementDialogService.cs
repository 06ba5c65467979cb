/*
 * Lets callers show the privacy agreement dialog for a view model without building the window.
 */
using Telerik.VSX.LatestVersionProcessing.ViewModels;

namespace Telerik.VSX.LatestVersionProcessing.UI
{
    public interface IPrivacyAgreementDialogService
    {
        void ShowPrivacyAgreementDialog(IPrivacyAgreementDialogViewModel viewModel);
    }
}
