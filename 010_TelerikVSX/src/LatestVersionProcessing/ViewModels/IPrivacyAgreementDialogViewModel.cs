/*
 * Exposes the view a dialog works with and whether consent was given.
 */
using Telerik.VSX.LatestVersionProcessing.UI;

namespace Telerik.VSX.LatestVersionProcessing.ViewModels
{
    public interface IPrivacyAgreementDialogViewModel
    {
        IView View { get; set; }

        bool ConsentGiven { get; }
    }
}
