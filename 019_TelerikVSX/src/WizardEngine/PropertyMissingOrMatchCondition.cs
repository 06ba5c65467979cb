/*
 * Condition that passes when a named property is absent from the collected data or its value
 * equals the expected value. A present property with a null value fails. The name and the expected
 * value come from the constructor or from SetProperty calls keyed by name.
 */
using System;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine
{
    public class PropertyMissingOrMatchCondition : IDescribableCondition
    {
        const string PropertyNameKey = "PropertyName";
        const string ExpectedValueKey = "ExpectedValue";
        const string ExceptionText = "Invalid visibility condition!";

        private string propertyName;
        private object expectedValue;

        public PropertyMissingOrMatchCondition()
        { }

        public PropertyMissingOrMatchCondition(string propertyName, object expectedValue)
        {
            this.propertyName = propertyName;
            this.expectedValue = expectedValue;
        }

        #region IDescribableCondition Members

        /// <summary>
        /// Unknown keys are ignored, and the property name is stored as the value's ToString.
        /// </summary>
        public void SetProperty(string name, object value)
        {
            if(name == PropertyNameKey)
            {
                propertyName = value.ToString();
            }
            if (name == ExpectedValueKey )
            {
                expectedValue = value;
            }
        }

        /// <summary>
        /// With expected value true: a missing key gives true, a stored true gives true, and a
        /// stored null or false gives false. Equality uses the stored value's Equals with no
        /// conversion, so a stored string "1" does not match an expected int 1.
        /// </summary>
        public bool Check(IPropertyDataDictionary allPropertyData)
        {
            // A condition with no property name throws here instead of returning a result.
            if (propertyName == null)
            {
                throw new Exception(ExceptionText);
            }

            if (!allPropertyData.ContainsKey(propertyName))
            {
                return true;
            }

            if (allPropertyData[propertyName].Value == null)
            {
                return false;
            }

            return ((allPropertyData[propertyName].Value).Equals(expectedValue));
        }
        #endregion
    }
}
