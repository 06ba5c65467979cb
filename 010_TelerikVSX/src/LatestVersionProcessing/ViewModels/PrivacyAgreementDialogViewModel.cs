using System.Windows.Input;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.LatestVersionProcessing.UI;

namespace Telerik.VSX.LatestVersionProcessing.ViewModels
{
    /// <summary>
    /// Agreeing or declining records the answer and closes the view; closing the view any other
    /// way leaves consent not given.
    /// </summary>
    public class PrivacyAgreementDialogViewModel : IPrivacyAgreementDialogViewModel
    {
        public PrivacyAgreementDialogViewModel(string productCode)
        {
            this.ProductCode = productCode;
            this.AgreeCommand = new DelegateCommand(o => this.Answer(true));
            this.DeclineCommand = new DelegateCommand(o => this.Answer(false));
        }

        public string ProductCode { get; private set; }

        public IView View { get; set; }

        public bool ConsentGiven { get; private set; }

        public ICommand AgreeCommand { get; private set; }

        public ICommand DeclineCommand { get; private set; }

        private void Answer(bool consent)
        {
            this.ConsentGiven = consent;
            this.View?.Close();
        }
    }
}
