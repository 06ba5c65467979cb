// Stand-in for Microsoft.Deployment.Compression.ArchiveProgressEventArgs (WiX DTF, assembly
// Microsoft.Deployment.Compression): the progress of the file being unpacked.
using System;

namespace Microsoft.Deployment.Compression
{
    public class ArchiveProgressEventArgs : EventArgs
    {
        public ArchiveProgressEventArgs(long fileBytesProcessed, long totalFileBytes)
        {
            this.FileBytesProcessed = fileBytesProcessed;
            this.TotalFileBytes = totalFileBytes;
        }

        public long FileBytesProcessed { get; private set; }

        public long TotalFileBytes { get; private set; }
    }
}
