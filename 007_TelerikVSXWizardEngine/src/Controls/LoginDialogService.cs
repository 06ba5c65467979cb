using Telerik.VSX.Controls.UI;
using Telerik.VSX.WizardEngine.Controls.Models;

namespace Telerik.VSX.WizardEngine.Controls
{
    public class LoginDialogService : ILoginDialogService
    {
        /// <summary>
        /// Single shared instance, so the flags below carry over between calls.
        /// </summary>
        private static readonly ILoginDialogService instance = new LoginDialogService();
        private LoginDialog loginDialog;
        private LoginDialogViewModel loginDialogViewModel;

        /// <summary>
        /// Hides the default constructor
        /// </summary>
        private LoginDialogService()
        {
        }

        /// <summary>
        /// Gets the instance of the LoginDialogService
        /// </summary>
        public static ILoginDialogService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Gets a value indicating if the dialog is used already
        /// </summary>
        public bool IsDialogUsed { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating if the login dialog was cancelled
        /// </summary>
        public bool IsCancelled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if there was an invalid username or password
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// Gets the login dialog view model
        /// </summary>
        public LoginDialogViewModel LoginDialogViewModel
        {
            get
            {
                return this.loginDialogViewModel;
            }
        }

        /// <summary>
        /// Creates the login dialog interface and shows it
        /// </summary>
        public bool? ShowLoginDialog()
        {
            // A fresh dialog and view model are built on every call, and the current HasError is
            // copied into the new view model.
            this.InstanciateLoginDialog();
            bool? dialogResult = this.loginDialog.ShowDialog();

            // A null result counts as a cancel, the same as false.
            if (dialogResult.HasValue)
            {
                this.IsCancelled = !(dialogResult.Value);
            }
            else
            {
                this.IsCancelled = true;
            }

            // A cancel clears the error, so the next dialog does not open showing it.
            if (this.IsCancelled)
            {
                this.HasError = false;
            }

            // Set after every outcome, including a cancel.
            this.IsDialogUsed = true;
            return dialogResult;
        }

        /// <summary>
        /// Creates the login dialog, its viewmodel and sets the datacontext
        /// </summary>
        private void InstanciateLoginDialog()
        {
            this.loginDialog = new LoginDialog();
            this.loginDialogViewModel = new LoginDialogViewModel(this.loginDialog);
            this.LoginDialogViewModel.HasError = this.HasError;
            this.loginDialog.DataContext = this.loginDialogViewModel;
        }
    }
}
