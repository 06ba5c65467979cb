using System;
using System.Threading;
using System.Threading.Tasks;

namespace Telerik.VSX.Internal.Tasks
{
    /// <summary>
    /// Starts work on the thread pool whatever scheduler the caller runs on, so work started from
    /// Visual Studio's UI thread does not run on it.
    /// </summary>
    internal static class DefaultTaskSchedulerTaskFactory
    {
        private static readonly TaskFactory Factory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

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
