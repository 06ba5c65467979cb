using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A Field element of a page: its editor, the collected values it reads (Input) and the values
    /// it hands on (Output).
    /// </summary>
    public class FieldInfo
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement("Editor")]
        public EditorInfo Editor { get; set; }

        [XmlElement("Input")]
        public List<ArgumentInfo> Input { get; set; } = new List<ArgumentInfo>();

        [XmlElement("Output")]
        public List<ArgumentInfo> Output { get; set; } = new List<ArgumentInfo>();
    }
}
