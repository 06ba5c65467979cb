/*
 * Raises an event stored in an IEventRaiser's Events list under a key, using the raiser as sender.
 * The lookup uses a type-checked cast, so a missing handler, or one stored under the key with
 * another delegate type, is skipped silently.
 */
using System;

namespace Telerik.WizardFramework
{
    internal static class EventHelper
    {
        public static void RaiseEvent(IEventRaiser eventRaiser, object eventKey)
        {
            EventHandler eventDelegate = eventRaiser.Events[eventKey] as EventHandler;

            if (eventDelegate != null)
                eventDelegate(eventRaiser, EventArgs.Empty);
        }

        public static void RaiseEvent(IEventRaiser eventRaiser, object eventKey, EventArgs e)
        {
            EventHandler eventDelegate = eventRaiser.Events[eventKey] as EventHandler;

            if (eventDelegate != null)
                eventDelegate(eventRaiser, e);
        }

        /// <summary>
        /// Finds only handlers registered as EventHandler&lt;TEventArgs&gt;; a plain EventHandler
        /// stored under the same key is not invoked.
        /// </summary>
        public static void RaiseEvent<TEventArgs>(IEventRaiser eventRaiser, object eventKey, TEventArgs e)
            where TEventArgs : EventArgs
        {
            EventHandler<TEventArgs> eventDelegate = eventRaiser.Events[eventKey] as EventHandler<TEventArgs>;

            if (eventDelegate != null)
                eventDelegate(eventRaiser, e);
        }
    }
}
