using System;
using System.Threading.Tasks;

namespace Telerik.VSX.Internal.Tasks
{
    /// <summary>
    /// Starts work on the thread pool (the default scheduler), whatever scheduler the calling
    /// thread has, so work started from the UI thread does not run on it.
    /// </summary>
    public static class DefaultTaskSchedulerTaskFactory
    {
        private static readonly TaskFactory Factory = new TaskFactory(TaskScheduler.Default);

        public static Task StartNew(Action action)
        {
            return Factory.StartNew(action);
        }

        public static Task<TResult> StartNew<TResult>(Func<TResult> function)
        {
            return Factory.StartNew(function);
        }
    }
}
