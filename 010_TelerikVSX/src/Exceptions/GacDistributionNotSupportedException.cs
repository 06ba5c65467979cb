using System;

namespace Telerik.VSX.Exceptions
{
    /// <summary>
    /// The project references the suite from the GAC, which is not supported.
    /// </summary>
    public class GacDistributionNotSupportedException : Exception
    {
        public GacDistributionNotSupportedException()
        {
        }

        public GacDistributionNotSupportedException(string message)
            : base(message)
        {
        }

        public GacDistributionNotSupportedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
