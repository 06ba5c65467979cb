/*
 * Provides a themed navigation bar with Back, Next and Finish buttons and a logo that follows the
 * Visual Studio color theme. Button clicks go through protected virtual On methods to
 * EventHelper.RaiseEvent with a private key. The public events keep their handlers in Events under
 * the same keys. The constructor sets the logo once and subscribes to VSColorTheme.ThemeChanged,
 * so UpdateLogo runs again on each theme switch.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.UI;
using System.Windows.Media.Imaging;
using Microsoft.VisualStudio.PlatformUI;
using System.Windows.Controls;

namespace Telerik.VSX.WizardEngine.UI
{
    /// <summary>
    /// Interaction logic for NavigationPane.xaml
    /// </summary>
    public partial class NavigationPane2 : Telerik.VSX.WizardEngine.Controls.UI.ThemedUserControl, IEventRaiser
    {
        /// <summary>
        /// Pack URIs into the assembly's resources. UpdateLogo loads DarkThemeLogoUri when the
        /// theme is dark and LightThemeLogoUri otherwise.
        /// </summary>
        private const string LightThemeLogoUri = @"pack://application:,,,/Telerik.VSX.WizardEngine.2024.3.808.150;component/Resources/Logo_Dark.png";
        private const string DarkThemeLogoUri = @"pack://application:,,,/Telerik.VSX.WizardEngine.2024.3.808.150;component/Resources/Logo.png";

        public event EventHandler Next
        {
            add
            {
                this.Events.AddHandler(this.nextEvent, value);
            }
            remove
            {
                this.Events.RemoveHandler(this.nextEvent, value);
            }
        }

        public event EventHandler Back
        {
            add
            {
                this.Events.AddHandler(this.backEvent, value);
            }
            remove
            {
                this.Events.RemoveHandler(this.backEvent, value);
            }
        }

        public event EventHandler Finish
        {
            add
            {
                this.Events.AddHandler(this.finishEvent, value);
            }
            remove
            {
                this.Events.RemoveHandler(this.finishEvent, value);
            }
        }

        public EventHandlerList Events
        {
            get;
            private set;
        }

        protected virtual void OnBack()
        {
            EventHelper.RaiseEvent(this, this.backEvent);
        }

        protected virtual void OnNext()
        {
            EventHelper.RaiseEvent(this, this.nextEvent);
        }

        protected virtual void OnFinish()
        {
            EventHelper.RaiseEvent(this, this.finishEvent);
        }

        /// <summary>
        /// Distinct object identities used as keys into Events, one for each event.
        /// </summary>
        private object nextEvent = new object();
        private object backEvent = new object();
        private object finishEvent = new object();

        public NavigationPane2()
        {
            this.InitializeComponent();
            // Events has to exist before any handler is added, because the event accessors call
            // AddHandler and RemoveHandler on it.
            this.Events = new EventHandlerList();
            UpdateLogo();

            VSColorTheme.ThemeChanged += VSColorThemeChanged;
        }

        /// <summary>
        /// Unlike NavigationPane, this takes no canMoveNext flag and leaves the enabled state of
        /// Next and Finish as it was. Next is shown only in PageSet mode, Finish only in LastPage
        /// mode, and Back follows showBackButton and canMoveBack.
        /// </summary>
        public void UpdateButtonsVisibility(bool showBackButton, bool canMoveBack, NavigationPaneDisplayMode displayMode)
        {
            this.NextButton.Visibility = GetVisibility(displayMode == NavigationPaneDisplayMode.PageSet);
            this.FinishButton.Visibility = GetVisibility(displayMode == NavigationPaneDisplayMode.LastPage);
            this.BackButton.Visibility = GetVisibility(showBackButton);
            this.BackButton.IsEnabled = canMoveBack;
        }

        private static Visibility GetVisibility(bool shouldShow)
        {
            if (shouldShow)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            this.OnBack();
        }

        private void BtnFinish_Click(object sender, EventArgs e)
        {
            this.OnFinish();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            this.OnNext();
        }

        private void VSColorThemeChanged(ThemeChangedEventArgs e)
        {
            UpdateLogo();
        }

        private void UpdateLogo()
        {
            // Builds a new BitmapImage on each call, choosing the image by VSThemeHelper.IsDark();
            // it is called from the constructor and from the ThemeChanged handler.
            this.logo.Source = VSThemeHelper.IsDark() ? new BitmapImage(new Uri(DarkThemeLogoUri, UriKind.RelativeOrAbsolute)) : new BitmapImage(new Uri(LightThemeLogoUri, UriKind.RelativeOrAbsolute));
        }
    }
}
