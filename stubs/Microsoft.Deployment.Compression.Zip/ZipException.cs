// Stand-in for Microsoft.Deployment.Compression.Zip.ZipException (WiX DTF, assembly
// Microsoft.Deployment.Compression.Zip): a zip archive could not be read.
using System;
using System.IO;

namespace Microsoft.Deployment.Compression.Zip
{
    public class ZipException : IOException
    {
        public ZipException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
