using System;

namespace Telerik.VSX.Exceptions
{
    /// <summary>
    /// No distribution of the suite is installed on this machine.
    /// </summary>
    public class NoTelerikDistributionsInstalledException : Exception
    {
        public NoTelerikDistributionsInstalledException()
        {
        }

        public NoTelerikDistributionsInstalledException(string message)
            : base(message)
        {
        }

        public NoTelerikDistributionsInstalledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
