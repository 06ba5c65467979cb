using System.Xml;
using System.Xml.Serialization;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// The Editor element of a field: the type of wizard control that edits the field, and any
    /// other attributes, which the control reads itself.
    /// </summary>
    public class EditorInfo
    {
        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] CustomAttributes { get; set; }
    }
}
