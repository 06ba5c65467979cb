/*
 * An exception type that adds no state; its constructors pass their arguments straight to
 * System.Exception.
 */
using System;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// It is public, so code outside this assembly can catch it by type.
    /// </summary>
    public class NuGetServiceException : Exception
    {
        public NuGetServiceException()
            : base()
        { }

        public NuGetServiceException(string message)
            : base(message)
        { }

        public NuGetServiceException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
