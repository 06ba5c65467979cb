/*
 * Looks up the handler stored under a key in the raiser's event list and, when there is one,
 * invokes it with the raiser as sender. Any exception a handler throws is caught and passed to the
 * error reporter instead of reaching the caller. The overloads differ only in the arguments passed
 * and the delegate type looked up.
 */
using System;
using Telerik.VSX.ErrorReporting;
using Telerik.WizardFramework;

namespace Telerik.WizardEngine.Helpers
{

    public static class EventHelper
    {
        public static void RaiseEvent(IEventRaiser eventRaiser, object eventKey)
        {
            // The as cast yields null for a missing entry or a stored value that is not an
            // EventHandler, and the event is then skipped without error.
            var handler = eventRaiser.Events[eventKey] as EventHandler;
            if (handler != null)
            {
                CatchExceptionAndSendReport(() => handler(eventRaiser, EventArgs.Empty));
            }
        }

        public static void RaiseEvent(IEventRaiser eventRaiser, object eventKey, EventArgs e)
        {
            var handler = eventRaiser.Events[eventKey] as EventHandler;
            if (handler != null)
            {
                CatchExceptionAndSendReport(() => handler(eventRaiser, e));
            }
        }

        public static void RaiseEvent<TEventArgs>(IEventRaiser eventRaiser, object eventKey, TEventArgs e)
            where TEventArgs : EventArgs
        {
            // Only an EventHandler<TEventArgs> matches here, so a plain EventHandler stored under
            // the same key is skipped.
            var handler = eventRaiser.Events[eventKey] as EventHandler<TEventArgs>;
            if (handler != null)
            {
                CatchExceptionAndSendReport(() => handler(eventRaiser, e));
            }
        }

        private static void CatchExceptionAndSendReport(Action action)
        {
            try
            {
                // If this is a multicast delegate, subscribers after one that throws are not
                // invoked.
                action();
                
            }
            catch (Exception exception)
            {
                var errorReport = new ErrorReport(exception, "VSExtensions", "Telerik", "The wizard encountered an error while trying to handle user event.", "");
                var reporter = new ErrorReporter();
                reporter.Report(errorReport, true);
            }
        }
    }
}
