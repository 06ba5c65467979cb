using System;

namespace Telerik.VSX.Exceptions
{
    /// <summary>
    /// The distribution the project's solution uses is not installed on this machine.
    /// </summary>
    public class SolutionDistributionNotInstalledException : Exception
    {
        public SolutionDistributionNotInstalledException()
        {
        }

        public SolutionDistributionNotInstalledException(string message)
            : base(message)
        {
        }

        public SolutionDistributionNotInstalledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
