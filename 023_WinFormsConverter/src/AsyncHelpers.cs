/*
 * Blocks the calling thread while an async method runs, by installing a private synchronization
 * context whose queue that same thread drains. RunSync<T> posts the whole method as the first work
 * item and pumps the queue until the method ends. It then rethrows the method's fault, if any, and
 * restores the previous context in every case.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace WinFormsConverter
{
    /// <summary>
    /// Runs an asynchronous method to its end on the calling thread, so that the continuations,
    /// and the events they raise, run on that thread (the wizard's UI thread).
    /// </summary>
    public static class AsyncHelpers
    {
        public static void RunSync(Func<Task> task)
        {
            // Wraps a Task-returning method as one that returns a null object, so both overloads
            // share the same pump.
            RunSync<object>(async () => { await task(); return null; });
        }

        public static T RunSync<T>(Func<Task<T>> task)
        {
            var oldContext = SynchronizationContext.Current;
            var context = new ExclusiveSynchronizationContext();
            // Awaits inside task() capture this context, so their continuations are posted to its
            // queue and run by the loop below on this thread.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                T result = default(T);
                ExceptionDispatchInfo fault = null;
                context.Post(async _ =>
                {
                    try
                    {
                        result = await task();
                    }
                    catch (Exception e)
                    {
                        fault = ExceptionDispatchInfo.Capture(e);
                    }
                    finally
                    {
                        // Runs on success and on failure alike; without it BeginMessageLoop would
                        // block forever.
                        context.EndMessageLoop();
                    }
                }, null);
                context.BeginMessageLoop();
                // Rethrowing through ExceptionDispatchInfo keeps the exception's original stack
                // trace.
                fault?.Throw();
                return result;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        private class ExclusiveSynchronizationContext : SynchronizationContext
        {
            private readonly BlockingCollection<Tuple<SendOrPostCallback, object>> items = new BlockingCollection<Tuple<SendOrPostCallback, object>>();

            public override void Send(SendOrPostCallback d, object state)
            {
                // Synchronous marshalling is refused; only posted work runs, in the order it was
                // posted.
                throw new NotSupportedException("Send is not supported on this context.");
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                this.items.Add(Tuple.Create(d, state));
            }

            public void EndMessageLoop()
            {
                // Completion is queued instead of done at once, so work posted before it still
                // runs before the loop ends.
                this.Post(_ => this.items.CompleteAdding(), null);
            }

            public void BeginMessageLoop()
            {
                // GetConsumingEnumerable blocks while the queue is empty, and ends once
                // CompleteAdding has run and the queue is drained.
                foreach (var item in this.items.GetConsumingEnumerable())
                {
                    item.Item1(item.Item2);
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                // Returning this keeps every copy posting to the same queue.
                return this;
            }
        }
    }
}
