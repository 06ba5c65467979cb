using System.Collections.Generic;

using Telerik.WizardFramework.Navigation;

namespace Telerik.WizardFramework
{
    /// <summary>
    /// Represents a collection of PropertyData instances.
    /// </summary>
    public class PropertyDataDictionary : Dictionary<string, PropertyData>, IPropertyDataDictionary
    {
    }

    /// <summary>
    /// Encapsulates the result of an operation returned by <see cref="INavigable.StopProcessing"/>.
    /// </summary>
    public class StopProcessingResult
    {
        /// <summary>
        /// Created lazily and shared by all callers, so equality with OK is a reference comparison.
        /// </summary>
        private static StopProcessingResult ok;

        /// <summary>
        /// An instance indicating successful operation completion.
        /// </summary>
        /// <remarks>
        /// You can compare an instance using the standard equality operator to this value
        /// to see if the operation has completed successfully
        /// or use the Success property which returns exactly this value.
        /// </remarks>
        public static StopProcessingResult OK
        {
            get
            {
                // The check is not synchronized, so two threads reading OK at the same time can
                // each create an instance.
                if (ok == null)
                    ok = new StopProcessingResult() { Success = true, FailureDescription = string.Empty };

                return ok;
            }
        }

        /// <summary>
        /// Indicates whether or not the operation has completed successfully and the caller should proceed.
        /// </summary>
        /// <remarks>
        /// Never use the == operator to compare values to true or false. Instead test for true or false
        /// directly (e.g. <c>if (myResult.Success)</c> or <c>if (!myResult.Success)</c>).
        /// </remarks>
        public bool Success { get; set; }

        /// <summary>
        /// The description of the failure in case Success is false.
        /// </summary>
        public string FailureDescription { get; set; }
    }
}
