/*
 * A WPF dialog that shows a status message and tells its owner when Cancel is pressed, through
 * IContactingServerForm. Cancel handlers are kept in a private EventHandlerList under a key
 * object. Closed and Loaded are passed straight through to the Window's own events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;

namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// Interaction logic for ContactingServerForm.xaml
    /// </summary>
    internal partial class ContactingServerForm : Window, IContactingServerForm, IEventRaiser {
        /// <summary>
        /// This key stores, removes and raises the Cancel handlers in events, so the same instance
        /// must be used for all three.
        /// </summary>
        private object cancelClickedEvent = new object();
        private EventHandlerList events = new EventHandlerList();

        public ContactingServerForm() {
            InitializeComponent();
        }
        #region Interface

        event EventHandler IContactingServerForm.CancelClicked {
            add {
                Events.AddHandler(cancelClickedEvent, value);
            }
            remove {
                Events.RemoveHandler(cancelClickedEvent, value);
            }
        }

        event EventHandler IContactingServerForm.Closed {
            add {
                // Handlers attach to Window.Closed itself, so subscribers get the window's own
                // close notification.
                Closed += value;
            }
            remove {
                Closed -= value;
            }
        }

        event RoutedEventHandler IContactingServerForm.Loaded {
            add {
                Loaded += value;
            }
            remove {
                Loaded -= value;
            }
        }

        public EventHandlerList Events {
            get { return events; }
        }
        EventHandlerList IEventRaiser.Events {
            get {
                return Events;
            }
        }
        void IContactingServerForm.Close() {
            Close();
        }

        /// <summary>
        /// Hides Window.ShowDialog, drops its nullable bool result, and blocks until the window
        /// closes.
        /// </summary>
        public new void ShowDialog() {
            base.ShowDialog();
        }

        void IContactingServerForm.SetMessage(string message) {
            lblMessage.Text = message;
        }

        #endregion

        /// <summary>
        /// Passes this form, which exposes its handler list through IEventRaiser, together with the
        /// Cancel key, so EventHelper can reach the handlers added through
        /// IContactingServerForm.CancelClicked.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e) {
            EventHelper.RaiseEvent(this, cancelClickedEvent);
        }
    }
}
