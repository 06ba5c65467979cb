using System.Xml.Serialization;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// An Input or Output element of a scenario file: maps the name a value has among the
    /// collected data (Name) to the name a field or action knows it by (PropertyName).
    /// </summary>
    public class ArgumentInfo : IArgument
    {
        private string propertyName;

        public ArgumentInfo()
        {
        }

        public ArgumentInfo(string name, string propertyName)
        {
            this.Name = name;
            this.propertyName = propertyName;
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Falls back to Name when the element gives no PropertyName.
        /// </summary>
        [XmlAttribute("PropertyName")]
        public string PropertyName
        {
            get { return string.IsNullOrEmpty(this.propertyName) ? this.Name : this.propertyName; }
            set { this.propertyName = value; }
        }
    }
}
