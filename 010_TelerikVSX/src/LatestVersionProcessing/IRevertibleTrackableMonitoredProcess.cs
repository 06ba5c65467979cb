using System;

namespace Telerik.VSX.LatestVersionProcessing
{
    /// <summary>
    /// A monitored process that reports progress and whose results can be undone.
    /// </summary>
    internal interface IRevertibleTrackableMonitoredProcess : IMonitoredProcess
    {
        event EventHandler ProgressChanged;

        bool IsBusy { get; }

        void RollBack();

        void DeleteUnpackedFiles();
    }
}
