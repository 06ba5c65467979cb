using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A Page element of a scenario file: a page built from its fields, shown when its visibility
    /// condition passes, whose actions run after the wizard finishes.
    /// </summary>
    public class PageInfo : IWizardPageDef
    {
        public PageInfo()
        {
            this.IsDataValid = true;
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Title")]
        public string Title { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlElement("VisibilityCondition")]
        public ConditionInfo VisibilityConditionInfo { get; set; }

        [XmlElement("Field")]
        public List<FieldInfo> Fields { get; set; } = new List<FieldInfo>();

        [XmlElement("Action")]
        public List<ActionInfo> ActionInfos { get; set; } = new List<ActionInfo>();

        [XmlIgnore]
        public IWizardItemContainer Container { get; set; }

        [XmlIgnore]
        public ICondition VisibilityCondition
        {
            get { return this.VisibilityConditionInfo == null ? null : this.VisibilityConditionInfo.GetCondition(); }
        }

        [XmlIgnore]
        public IList<IActionDef> Actions
        {
            get { return this.ActionInfos.Cast<IActionDef>().ToList(); }
        }

        [XmlIgnore]
        public bool IsDataValid { get; set; }

        [XmlIgnore]
        public string ErrorString { get; set; }

        public void Init(IPropertyDataDictionary gatheredData)
        {
        }
    }
}
