using System;

namespace Telerik.NuGet.Exceptions
{
    /// <summary>
    /// Represents an exception thrown by Telerik.NuGet during config file processing.
    /// </summary>
    public class TelerikNuGetConfigurationException : Exception
    {
        /// <summary>
        /// Thrown inside an AggregateException when no provider could supply credentials.
        /// </summary>
        public TelerikNuGetConfigurationException(string message)
            : base(message) { }
    }
}
