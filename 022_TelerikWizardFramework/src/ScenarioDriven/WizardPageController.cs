using System;
using System.ComponentModel;

using Telerik.WizardFramework.UI;

namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// Base class for implementations of <see cref="IWizardPage"/>.
    /// </summary>
    public abstract class WizardPageController<TUI> : IWizardPage<TUI>, IEventRaiser
        where TUI : IWizardPageUI
    {
        /// <summary>
        /// Each object instance is a unique key into Events for one event.
        /// </summary>
        private object validStateChangedEvent = new object();
        private object busyStateChangedEvent = new object();
        private object stateChangedEvent = new object();
        private object informationGatheringReadyEvent = new object();
        private TUI ui;
        private EventHandlerList events;

        public WizardPageController()
        {
            // A page starts invalid and not busy; raising a change needs SetValidState or
            // SetBusyState.
            IsValid = false;
            IsBusy = false;
        }

        /// <summary>
        /// Notifies the UI handling this page to switch to or from a "busy" state.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Raise this event when you'd like to prevent the user from clicking "Next",
        /// "Back" or "Finish" (if available). This is useful for pages that need to
        /// verify the information and gather additional information or to display a warning.
        /// </para>
        /// </remarks>
        public event EventHandler BusyStateChanged
        {
            add { Events.AddHandler(busyStateChangedEvent, value); }
            remove { Events.RemoveHandler(busyStateChangedEvent, value); }
        }

        /// <summary>
        /// Notifies the UI handling this page to switch to or from a "ready" or "invalid state" state.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Raise this event when you'd like to notify the user that they are about to move to another
        /// page or finalize the wizard and that they are not to go there before the validation process
        /// is complete.
        /// </para>
        /// </remarks>
        public event EventHandler ValidStateChanged
        {
            add { Events.AddHandler(validStateChangedEvent, value); }
            remove { Events.RemoveHandler(validStateChangedEvent, value); }
        }

        /// <summary>
        /// Enables pages implementing a "submit" pattern to notify the UI to move on after
        /// the submit goes off well.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Enables submitting pages to wait for their submitting to finish before the wizard moves on.
        /// </para>
        /// </remarks>
        public event EventHandler InformationGatheringReady
        {
            add { Events.AddHandler(informationGatheringReadyEvent, value); }
            remove { Events.RemoveHandler(informationGatheringReadyEvent, value); }
        }

        /// <summary>
        /// Occurs when the state of this page changes.
        /// </summary>
        public event EventHandler StateChanged
        {
            add { Events.AddHandler(stateChangedEvent, value); }
            remove { Events.RemoveHandler(stateChangedEvent, value); }
        }

        /// <summary>
        /// Provides access to the shared event repository.
        /// </summary>
        public EventHandlerList Events
        {
            get
            {
                if (events == null)
                    events = new EventHandlerList();

                return events;
            }
        }

        /// <summary>
        /// See <see cref="IWizardPage.IsValid"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Never use the == operator to compare values to true or false. Instead test for true or false
        /// directly (e.g. <c>if (myPage.IsValid)</c> or <c>if (!myPage.IsValid)</c>).
        /// </para>
        /// </remarks>
        public bool IsValid { get; protected set; }

        public virtual string ErrorString
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// See <see cref="IWizardPage.IsBusy"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Never use the == operator to compare values to true or false. Instead test for true or false
        /// directly (e.g. <c>if (myPage.IsBusy)</c> or <c>if (!myPage.IsBusy)</c>).
        /// </para>
        /// </remarks>
        public bool IsBusy { get; protected set; }

        public virtual TUI UI
        {
            get 
            {
                // Created on first access; setting a value replaces it and stops creation unless
                // it is set back to null.
                if (this.ui == null)
                    this.ui = CreateUI();

                return this.ui;
            }
            set {
                this.ui = value;
            }
        }

        IPageUI IWizardPage.UI
        {
            get { return this.UI; }
        }

        /// <summary>
        /// Called by subclasses when the information gathering is done and the wizard can proceed.
        /// </summary>
        protected virtual void OnInformationGatheringReady(EventArgs e)
        {
            // The direct cast throws if a handler of another delegate type was stored under this
            // key.
            EventHandler handler = (EventHandler)Events[informationGatheringReadyEvent];

            if (handler != null)
                handler(this, e);            
        }

        /// <summary>
        /// Called by subclasses when the validity of this page changes.
        /// </summary>
        protected virtual void OnValidStateChanged(EventArgs e)
        {
            EventHelper.RaiseEvent(this, validStateChangedEvent, e);
        }

        /// <summary>
        /// Called by subclasses when the availability of this page changes.
        /// </summary>
        protected virtual void OnBusyStateChanged(EventArgs e)
        {
            EventHelper.RaiseEvent(this, busyStateChangedEvent, e);
        }

        protected virtual void OnStateChanged(EventArgs e)
        {
            EventHelper.RaiseEvent(this, stateChangedEvent, e);
        }

        protected void SetValidState(bool isValid)
        {
            // Unchanged values raise no event, so subscribers see only real changes.
            if (this.IsValid == isValid)
                return;

            this.IsValid = isValid;

            EventArgs e =  EventArgs.Empty;

            OnValidStateChanged(e);
        }

        protected void SetBusyState(bool isBusy)
        {
            if (this.IsBusy == isBusy)
                return;

            this.IsBusy = isBusy;

            EventArgs e = EventArgs.Empty;

            OnBusyStateChanged(e);
        }

        #region Must Override / Abstract

        /// <summary>
        /// Return a page-specific implementation of the UI element.
        /// </summary>
        protected abstract TUI CreateUI();

        public abstract void PostAddToControls();

        public abstract StopProcessingResult StopProcessing(bool force);

        public abstract IPropertyDataDictionary GetData();
        #endregion

    }
}
