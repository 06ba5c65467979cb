/*
 * Provides a navigation bar with Back, Next and Finish buttons, without a Cancel button or logo.
 * Clicks call protected virtual On methods, which pass this pane and a per-event key object to
 * EventHelper.RaiseEvent. The public events store their handlers in Events under those keys.
 * UpdateButtonsVisibility shows Next only in PageSet mode and Finish only in LastPage mode, and
 * sets Back's visibility and enabled state from its flags.
 */
namespace Telerik.VSX.WizardEngine.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using Telerik.VSX.WizardEngine.Controls.UI;
    using Telerik.WizardEngine.Helpers;
    using Telerik.WizardFramework;
    using Telerik.WizardFramework.UI;

    /// <summary>
    /// Interaction logic for NavigationPane.xaml
    /// </summary>
    public partial class NavigationPane2_old : ThemedUserControl, IEventRaiser
    {
        /// <summary>
        /// Add and remove go through Events under nextEvent, so removing a handler needs the same
        /// delegate that was added.
        /// </summary>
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
        /// Events compares these keys by reference, so each event needs its own instance to keep
        /// its handlers apart from the others.
        /// </summary>
        private object nextEvent = new object();
        private object backEvent = new object();
        private object finishEvent = new object();


        public NavigationPane2_old()
        {
            this.InitializeComponent();
            this.Events = new EventHandlerList();
        }

        /// <summary>
        /// Only the visibility of Next and Finish changes here, and their enabled state is left as
        /// it was. For example, PageSet mode with showBackButton false shows only Next, with Back
        /// collapsed.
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
    }
}
