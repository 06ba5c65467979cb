/*
 * Listens to Visual Studio shell selection events and turns each selection change into a
 * SelectionChanged event that carries no details. Handlers are stored in an EventHandlerList under
 * a private key object. The same list and key are handed to EventHelper.RaiseEvent through
 * IEventRaiser when the shell reports a change. Both other shell callbacks do nothing.
 */
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.WizardEngine.Helpers;
using Telerik.WizardFramework;

namespace Telerik.VSX.Helpers
{
    internal class SelectionEventsHelper : IVsSelectionEvents, IEventRaiser
    {
        /// <summary>
        /// Identity key for this event's slot in the handler list; only its reference matters, not
        /// its content.
        /// </summary>
        private object selectionChangedEvent = new object();

        private EventHandlerList events = new EventHandlerList();

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged
        {
            add
            {
                events.AddHandler(selectionChangedEvent, value);
            }
            remove
            {
                events.RemoveHandler(selectionChangedEvent, value);
            }
        }

        #region IEventRaiser Members

        EventHandlerList IEventRaiser.Events
        {
            get { return this.events; }
        }
        
        #endregion

        #region IVsSelectionEvents Members

        /// <summary>
        /// Returns 0 (S_OK) without doing anything, so command UI context changes are ignored.
        /// </summary>
        public int OnCmdUIContextChanged(uint dwordCmdUICookie, int active)
        {
            return 0;
        }

        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            return 0;
        }

        public int OnSelectionChanged(IVsHierarchy hierOld, uint itemidOld, IVsMultiItemSelect misOld, ISelectionContainer selectionContainerOld, IVsHierarchy hierNew, uint itemidNew, IVsMultiItemSelect misNew, ISelectionContainer selectionContainerNew)
        {
            // Neither the old nor the new selection is passed on, and null is given as the event
            // data, so handlers cannot rely on receiving a SelectionChangedEventArgs instance.
            EventHelper.RaiseEvent<SelectionChangedEventArgs>(this, selectionChangedEvent, null);

            return 0;
        }

        #endregion
    }

    /// <summary>
    /// Empty event data type; nothing about the selection is carried.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs()
            : base()
        {
        }
    }
}
