using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Telerik.VSX.Internal;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A VisibilityCondition or ExecuteCondition element of a scenario file: the condition's type
    /// and the properties it is given through <see cref="IDescribableCondition.SetProperty"/>.
    /// </summary>
    public class ConditionInfo
    {
        private ICondition condition;

        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlElement("Property")]
        public List<PropertyInfo> Properties { get; set; } = new List<PropertyInfo>();

        /// <summary>
        /// Created on first use; an <see cref="IDescribableCondition"/> receives each property in
        /// file order.
        /// </summary>
        public ICondition GetCondition()
        {
            if (this.condition == null)
            {
                Type type = TypeResolver.GetTypeFromString(this.Type);
                if (type == null)
                {
                    throw new InvalidOperationException(string.Format("Unknown condition type '{0}'.", this.Type));
                }

                var created = (ICondition)Activator.CreateInstance(type);
                var describable = created as IDescribableCondition;
                if (describable != null)
                {
                    foreach (PropertyInfo property in this.Properties)
                    {
                        describable.SetProperty(property.Name, property.GetTypedValue());
                    }
                }

                this.condition = created;
            }

            return this.condition;
        }
    }
}
