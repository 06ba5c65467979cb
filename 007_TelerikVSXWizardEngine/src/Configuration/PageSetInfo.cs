using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Telerik.VSX.Internal;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A PageSet element of a scenario file: a page set written in code (an
    /// <see cref="IContainablePageSet"/>), given the element's Input and Output arguments.
    /// </summary>
    public class PageSetInfo
    {
        [XmlAttribute("Type")]
        public string Type { get; set; }

        [XmlElement("Input")]
        public List<ArgumentInfo> Input { get; set; } = new List<ArgumentInfo>();

        [XmlElement("Output")]
        public List<ArgumentInfo> Output { get; set; } = new List<ArgumentInfo>();

        public IContainablePageSet CreatePageSet()
        {
            Type type = TypeResolver.GetTypeFromString(this.Type);
            if (type == null)
            {
                throw new InvalidOperationException(string.Format("Unknown page set type '{0}'.", this.Type));
            }

            var pageSet = (IContainablePageSet)Activator.CreateInstance(type);
            pageSet.SetArguments(this.Input, this.Output);
            return pageSet;
        }
    }
}
