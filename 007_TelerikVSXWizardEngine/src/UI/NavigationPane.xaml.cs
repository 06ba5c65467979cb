/*
 * Provides the wizard's navigation bar with Back, Next, Finish and Cancel buttons. Each button's
 * click handler calls a protected virtual On method, which passes this pane and a private key
 * object to EventHelper.RaiseEvent. The public events store their handlers in the Events list
 * under those same keys. Outside code calls UpdateButtonsVisibility to show, hide and enable the
 * buttons for the current page.
 */
namespace Telerik.VSX.WizardEngine.UI
{
    using System;
    using System.ComponentModel;
    using Telerik.VSX.WizardEngine.Controls.UI;
    using Telerik.WizardEngine.Helpers;
    using Telerik.WizardFramework;
    using Telerik.WizardFramework.UI;
    using Telerik.Windows.Controls;
    using System.Windows;

    /// <summary>
    /// Interaction logic for NavigationPane.xaml
    /// </summary>
    public partial class NavigationPane : ThemedUserControl, IEventRaiser
    {
        /// <summary>
        /// Handlers are kept in Events under nextEvent instead of in a field-backed delegate; the
        /// other three events follow the same pattern with their own keys.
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

        public event EventHandler Cancel
        {
            add
            {
                this.Events.AddHandler(this.cancelEvent, value);
            }
            remove
            {
                this.Events.RemoveHandler(this.cancelEvent, value);
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the add and remove accessors of all four events go
        /// through it.
        /// </summary>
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

        protected virtual void OnCancel()
        {
            EventHelper.RaiseEvent(this, this.cancelEvent);
        }

        /// <summary>
        /// Each new object() is a distinct identity key into Events, so the four events never share
        /// a handler list.
        /// </summary>
        private object nextEvent = new object();
        private object backEvent = new object();
        private object finishEvent = new object();
        private object cancelEvent = new object();
        
        public NavigationPane()
        {
            this.InitializeComponent();
            this.Events = new EventHandlerList();
        }
        
        /// <summary>
        /// Next is shown only in PageSet mode and Finish only in LastPage mode, and canMoveNext
        /// enables whichever of the two is the active button. Back is handled separately through
        /// showBackButton and canMoveBack. For example, LastPage with canMoveNext false shows a
        /// disabled Finish and collapses Next.
        /// </summary>
        public void UpdateButtonsVisibility(bool showBackButton, bool canMoveNext, bool canMoveBack, NavigationPaneDisplayMode displayMode)
        {
            this.NextButton.Visibility = GetVisibility(displayMode == NavigationPaneDisplayMode.PageSet);
            this.FinishButton.Visibility = GetVisibility(displayMode == NavigationPaneDisplayMode.LastPage);

            // Any mode other than PageSet selects FinishButton, so in a mode that is neither value
            // both buttons are collapsed and only FinishButton's enabled state changes.
            RadButton availableButton = displayMode == NavigationPaneDisplayMode.PageSet ? this.NextButton : this.FinishButton;

            this.BackButton.Visibility = GetVisibility(showBackButton);
            this.BackButton.IsEnabled = canMoveBack;
            availableButton.IsEnabled = canMoveNext;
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

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.OnCancel();
        }
    }
}
