/*
 * WPF dialog window whose Create factory links it to its view model both ways: the view model gets
 * the window as its IView, and it becomes the window's DataContext.
 */
using System.Windows;
using Telerik.VSX.LatestVersionProcessing.UI;
using Telerik.VSX.LatestVersionProcessing.ViewModels;

namespace Telerik.CommonInstaller.ControlPanel.Dialogs
{
    public partial class PrivacyAgreementDialog : Window, IView
    {
        public PrivacyAgreementDialog()
        {
            this.InitializeComponent();
        }

        public static PrivacyAgreementDialog Create(IPrivacyAgreementDialogViewModel viewModel)
        {
            PrivacyAgreementDialog view = new PrivacyAgreementDialog();
            viewModel.View = view;
            view.DataContext = viewModel;
            return view;
        }

        /// <summary>
        /// Explicit IView member that forwards to Window.Close.
        /// </summary>
        void IView.Close()
        {
            this.Close();
        }
    }
}
