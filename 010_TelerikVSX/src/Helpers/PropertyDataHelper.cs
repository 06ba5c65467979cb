/*
 * Builds the message that reports a named property missing from the property data dictionary.
 */
namespace Telerik.VSX.Helpers
{
    internal class PropertyDataHelper
    {
        private const string MissingPropertyDataFormatString = "The {0} property is not contained in the property data dictionary.";


        public static string GetMissingPropertyDataString(string propertyName)
        {
            return string.Format(MissingPropertyDataFormatString, propertyName);
        }
    }
}
