using System;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// An exception indicating that an error withing the scenario manager occured.
    /// </summary>
    class ScenarioManagerException : Exception
    {
        /// <summary>
        /// Standard exception constructors; each forwards to the matching Exception constructor.
        /// </summary>
        public ScenarioManagerException()
        {
        }

        public ScenarioManagerException(string message)
            : base(message)
        {
        }

        public ScenarioManagerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
