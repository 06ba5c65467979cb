/*
 * Cancels a monitored process; the download view's Cancel button calls it.
 */
namespace Telerik.VSX.LatestVersionProcessing
{
    internal interface IProcessCancellator
    {
        void CancelProcess(IMonitoredProcess processToCancel);
    }
}
