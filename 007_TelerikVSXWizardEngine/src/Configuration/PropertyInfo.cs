using System;
using System.Globalization;
using System.Xml.Serialization;
using Telerik.VSX.Internal;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A Property element of a scenario file: a named value of a given type, used for the
    /// scenario's predefined data and to configure conditions.
    /// </summary>
    public class PropertyInfo : IPredefinedDataDef
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// The full name of the value's type; System.String when the element gives none.
        /// </summary>
        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }

        public string Key
        {
            get { return this.Name; }
        }

        public PropertyData PropertyData
        {
            get
            {
                Type type = this.GetValueType();
                return new PropertyData(this.GetTypedValue(), type);
            }
        }

        /// <summary>
        /// Converts the text of Value to the property's type, enums included.
        /// </summary>
        public object GetTypedValue()
        {
            Type type = this.GetValueType();
            if (type.IsEnum)
            {
                return Enum.Parse(type, this.Value);
            }

            return Convert.ChangeType(this.Value, type, CultureInfo.InvariantCulture);
        }

        private Type GetValueType()
        {
            if (string.IsNullOrEmpty(this.Type))
            {
                return typeof(string);
            }

            Type type = TypeResolver.GetTypeFromString(this.Type);
            if (type == null)
            {
                throw new InvalidOperationException(string.Format("Unknown type '{0}' of scenario property '{1}'.", this.Type, this.Name));
            }

            return type;
        }
    }
}
