using System;

namespace Telerik.VSX.WizardEngine.Actions
{
    /// <summary>
    /// Thrown by an action that could not do its work.
    /// </summary>
    public class ActionFailedException : Exception
    {
        public ActionFailedException(string message)
            : base(message)
        {
        }

        public ActionFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
