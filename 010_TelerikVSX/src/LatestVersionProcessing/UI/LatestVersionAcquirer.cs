using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.LatestVersionProcessing.Views;
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.Events;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WebSite.DataContracts;

namespace Telerik.VSX.LatestVersionProcessing.UI
{
    /// <summary>
    /// Takes the user from a newer public release to its files on this machine: sign-in, the
    /// release the user is eligible for, the choice of a file under its licence agreement, then the
    /// download, unpacked into the download folder where the distribution searchers look.
    /// </summary>
    internal class LatestVersionAcquirer : ILatestVersionAcquirer
    {
        private const string MessageTitle = "Download Latest Version";
        private const string ContactingServerText = "Contacting server...";
        private const string DownloadFailedText = "The download did not succeed.";

        private readonly ProductInfo productInfo;
        private readonly Release publicRelease;
        private readonly ILoginDataPersister loginDataPersister;
        private readonly MessageBoxHelper messageBoxHelper;
        private readonly IVSDispatcher dispatcher;

        protected LatestVersionAcquirer(ProductInfo productInfo, Release publicRelease, ILoginDataPersister loginDataPersister, MessageBoxHelper messageBoxHelper, IVSDispatcher dispatcher)
        {
            this.productInfo = productInfo;
            this.publicRelease = publicRelease;
            this.loginDataPersister = loginDataPersister;
            this.messageBoxHelper = messageBoxHelper;
            this.dispatcher = dispatcher;
        }

        public static ILatestVersionAcquirer Create(ProductInfo productInfo, Release release)
        {
            return new LatestVersionAcquirer(productInfo, release, new LoginDataPersister(), new MessageBoxHelper(), new VSDispatcher.VSDispatcher());
        }

        /// <summary>
        /// Runs every step on the calling (UI) thread, each long one behind its modal form, and
        /// tells whether the release was downloaded and unpacked.
        /// </summary>
        public bool TryGetLatestRelease()
        {
            // Stored sign-in data is used when there is any; otherwise the user is asked, and what
            // the user typed is kept once the service has accepted it.
            var credentials = this.loginDataPersister.ReadLoginData();
            bool credentialsEntered = !UserCredentialsHelper.AreUserCredentialsAvailable(credentials);
            if (credentialsEntered)
            {
                credentials = this.AskForCredentials();
                if (!UserCredentialsHelper.AreUserCredentialsAvailable(credentials))
                {
                    return false;
                }
            }

            var releaseGetter = new EligibleReleaseGetterProcess(this.productInfo.ProductCode, this.publicRelease, credentials, this.dispatcher);
            this.RunWhileContactingServer(releaseGetter);
            var eligibleRelease = releaseGetter.Result == null ? null : releaseGetter.Result.Result;
            if (eligibleRelease == null)
            {
                this.ShowError(releaseGetter.Result == null ? null : releaseGetter.Result.Error);
                return false;
            }

            if (credentialsEntered)
            {
                this.loginDataPersister.SaveLoginData(credentials.Name, credentials.Password);
            }

            var file = this.ChooseDownloadFile(eligibleRelease);
            if (file == null)
            {
                return false;
            }

            var sessionId = Guid.NewGuid();

            // The getter hands back the public release itself when the user holds no licence of
            // it; a licensed release is taken only once the service has registered its licence.
            if (!object.ReferenceEquals(eligibleRelease, this.publicRelease))
            {
                var registration = new NewLicenseRegistrationProcess(eligibleRelease.Id, file.Id, sessionId);
                this.RunWhileContactingServer(registration);
                if (registration.Result == null || !registration.Result.Result)
                {
                    this.ShowError(registration.Result == null ? null : registration.Result.Error);
                    return false;
                }
            }

            var download = new DownloadAndExtractProcess(file, eligibleRelease, new EventsTracker(sessionId));
            var outcome = this.RunWhileDownloading(download);
            if (outcome is DownloadSuccessEventArgs)
            {
                return true;
            }

            // A failed or cancelled download leaves neither the temporary archive nor a partly
            // unpacked folder behind.
            if (!download.IsBusy)
            {
                download.RollBack();
            }

            if (outcome == null || outcome.Result == OperationResult.Failed)
            {
                this.ShowError(outcome == null || string.IsNullOrEmpty(outcome.ErrorMessage) ? DownloadFailedText : outcome.ErrorMessage);
            }

            return false;
        }

        /// <summary>
        /// Queues the same steps on the UI thread and returns at once, so a notification's button
        /// is not held while the user goes through them.
        /// </summary>
        public void GetLatestReleaseAsync()
        {
            this.dispatcher.BeginInvoke(new Action(() => this.TryGetLatestRelease()), null);
        }

        /// <summary>
        /// Shows the sign-in view; null when the user closes it.
        /// </summary>
        protected virtual UserCredential AskForCredentials()
        {
            var view = new LoginView();
            var userNameTextBox = new TextBox();
            var passwordBox = new PasswordBox();
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "E-mail" });
            panel.Children.Add(userNameTextBox);
            panel.Children.Add(new TextBlock { Text = "Password" });
            panel.Children.Add(passwordBox);
            view.Content = panel;

            if (ShowDialog(view, "Log In") != true)
            {
                return null;
            }

            return new UserCredential { Name = userNameTextBox.Text, Password = passwordBox.Password };
        }

        /// <summary>
        /// Shows the release's files and its licence agreement; null unless the user picks a file
        /// and accepts the agreement.
        /// </summary>
        protected virtual DownloadFile ChooseDownloadFile(Release release)
        {
            var view = new DownloadOptionsView();
            var files = new ListBox { ItemsSource = release.Files, DisplayMemberPath = "Name", SelectedIndex = 0 };
            view.licenseAgreementCheckBox.Content = "I accept the license agreement " + release.LicenseAgreementUrl;
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = release.Version.Title });
            panel.Children.Add(files);
            ((Panel)view.Content).Children.Remove(view.licenseAgreementCheckBox);
            panel.Children.Add(view.licenseAgreementCheckBox);
            view.Content = panel;

            if (ShowDialog(view, "Download Options") != true || view.licenseAgreementCheckBox.IsChecked != true)
            {
                return null;
            }

            return files.SelectedItem as DownloadFile;
        }

        /// <summary>
        /// Shows the download view while the process runs and gives the arguments it completed
        /// with; cancelling waits, behind its own form, until the process has stopped.
        /// </summary>
        protected virtual CompleteEventArgs RunWhileDownloading(IRevertibleTrackableMonitoredProcess process)
        {
            CompleteEventArgs outcome = null;
            var view = new DownloadAndExtractView();
            var progress = new TextBlock { Text = ContactingServerText };
            var cancelButton = new Button { Content = "Cancel", IsCancel = true };
            var panel = new StackPanel();
            panel.Children.Add(progress);
            panel.Children.Add(cancelButton);
            view.Content = panel;
            var window = new Window { Title = MessageTitle, Content = view, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterScreen };

            process.ProgressChanged += (s, e) => window.Dispatcher.BeginInvoke(new Action(() => progress.Text = ((ProgressEventArgs)e).ProgressText));
            process.Complete += (s, e) => window.Dispatcher.BeginInvoke(new Action(() =>
            {
                outcome = (CompleteEventArgs)e;
                window.Close();
            }));
            cancelButton.Click += (s, e) => new ProcessCancellator().CancelProcess(process);
            window.Loaded += (s, e) => process.Start();
            window.ShowDialog();

            return outcome;
        }

        protected virtual void ShowError(string message)
        {
            this.messageBoxHelper.ShowWarning(message, MessageTitle);
        }

        /// <summary>
        /// Shows the contacting-server form, starts the process once the form has loaded and
        /// closes the form when it completes; a cancel stops the process and closes the form at
        /// once.
        /// </summary>
        protected virtual void RunWhileContactingServer(IMonitoredProcess process)
        {
            // A process cancelled after its job ended still completes, so the form is closed
            // only once.
            bool closed = false;
            IContactingServerForm form = new ContactingServerForm();
            form.SetMessage(ContactingServerText);
            form.Loaded += (s, e) => process.Start();
            form.Closed += (s, e) => closed = true;
            form.CancelClicked += (s, e) =>
            {
                process.Cancel();
                form.Close();
            };
            process.Complete += (s, e) =>
            {
                if (!closed)
                {
                    form.Close();
                }
            };
            form.ShowDialog();
        }

        private static bool? ShowDialog(UserControl view, string title)
        {
            var okButton = new Button { Content = "OK", IsDefault = true };
            var panel = new StackPanel();
            panel.Children.Add(view);
            panel.Children.Add(okButton);
            var window = new Window { Title = title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            okButton.Click += (s, e) => window.DialogResult = true;

            return window.ShowDialog();
        }
    }
}
