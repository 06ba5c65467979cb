/*
 * Carries the outcome of a finished operation to event handlers: an OperationResult plus an error
 * message, both fixed at construction.
 */
using System;

namespace Telerik.VSX.Helpers
{
    public class CompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves ErrorMessage as an empty string rather than null.
        /// </summary>
        public CompleteEventArgs(OperationResult result)
            : this(result, string.Empty)
        {
        }

        public CompleteEventArgs(OperationResult result, string errorMessage)
        {
            Result = result;
            ErrorMessage = errorMessage;
        }

        public OperationResult Result { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
