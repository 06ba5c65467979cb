using System;

namespace Telerik.VSX.LatestVersionProcessing
{
    /// <summary>
    /// An operation that runs off the UI thread and reports through Complete when it ends or is
    /// cancelled.
    /// </summary>
    internal interface IMonitoredProcess
    {
        event EventHandler Complete;

        void Start();

        void Cancel();
    }

    /// <summary>
    /// A monitored process with a result, or the error message that replaced it.
    /// </summary>
    internal interface IMonitoredProcess<TResult> : IMonitoredProcess
    {
        ResultOrError<TResult, string> Result { get; }
    }
}
