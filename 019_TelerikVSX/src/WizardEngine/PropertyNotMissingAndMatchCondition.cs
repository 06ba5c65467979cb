/*
 * Condition that passes only when the named property is present in the collected data, its value
 * is not null, and the value equals the expected value. When a TypeCode is configured, the
 * expected value is first converted to that type. This lets a string from configuration match a
 * typed stored value.
 */
using System;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine
{
    public class PropertyNotMissingAndMatchCondition : IDescribableCondition
    {
        internal const string PropertyNameKey = "PropertyName";
        internal const string ExpectedValueKey = "ExpectedValue";
        internal const string TypeCodeKey = "TypeCode";
        const string ExceptionText = "Invalid visibility condition!";

        private string propertyName;
        private object expectedValue;

        private TypeCode typeCode = TypeCode.Empty;

        public PropertyNotMissingAndMatchCondition()
        {

        }

        #region IDescribableCondition Members

        public void SetProperty(string name, object value)
        {
            if (name == PropertyNameKey)
            {
                propertyName = value.ToString();
            }
            if (name == ExpectedValueKey)
            {
                expectedValue = value;
            }
            if (name == TypeCodeKey)
            {
                // The value must be a string naming a TypeCode member, such as "Int32". Any other
                // string makes Enum.Parse throw, and a non-string value fails the cast.
                typeCode = (TypeCode)Enum.Parse(typeof(TypeCode), (string)value);
            }
        }

        public bool Check(IPropertyDataDictionary allPropertyData)
        {
            if (propertyName == null)
            {
                throw new Exception(ExceptionText);
            }
            if (!allPropertyData.ContainsKey(propertyName))
            {
                // Unlike the missing-or-match condition, an absent property fails here.
                return false;
            }

            // An expected "5" with TypeCode Int32 becomes the int 5 and matches a stored int 5;
            // without a TypeCode the string would not match. The conversion runs before the null
            // check, so an unconvertible expected value throws even when the stored value is null.
            object expectedValueCorrectType = (typeCode != TypeCode.Empty) ? Convert.ChangeType(expectedValue, typeCode) : expectedValue;
            if (allPropertyData[propertyName].Value == null)
            {
                return false;
            }

            return ((allPropertyData[propertyName].Value).Equals(expectedValueCorrectType));
        }
        #endregion
    }
}
