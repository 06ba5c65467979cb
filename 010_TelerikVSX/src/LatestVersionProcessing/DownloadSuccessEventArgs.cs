/*
 * Completion arguments for a successful download: the result is fixed to Successful and the caller
 * supplies the path of the downloaded file.
 */
using Telerik.VSX.Helpers;

namespace Telerik.VSX.LatestVersionProcessing
{
    internal class DownloadSuccessEventArgs : CompleteEventArgs
    {
        public DownloadSuccessEventArgs(string downloadPath)
            : base(OperationResult.Successful)
        {
            DownloadPath = downloadPath;
        }

        public string DownloadPath { get; private set; }
    }
}
