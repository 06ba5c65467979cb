using System;

namespace Telerik.VSX.Exceptions
{
    /// <summary>
    /// The project uses a version of the suite that is not supported.
    /// </summary>
    public class NotSupportedTelerikVersionException : Exception
    {
        public NotSupportedTelerikVersionException()
        {
        }

        public NotSupportedTelerikVersionException(string message)
            : base(message)
        {
        }

        public NotSupportedTelerikVersionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
