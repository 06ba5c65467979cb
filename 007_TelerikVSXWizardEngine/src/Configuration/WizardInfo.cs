using System.Collections.Generic;
using System.Xml.Serialization;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// The Wizard element of a scenario file: its pages and page sets, in the order they are shown.
    /// </summary>
    public class WizardInfo : IWizardDef
    {
        private IList<IWizardItemDef> pages;

        [XmlElement("Page", typeof(PageInfo))]
        [XmlElement("PageSet", typeof(PageSetInfo))]
        public List<object> Items { get; set; } = new List<object>();

        /// <summary>
        /// Built once: each Page element as it is, each PageSet element as the page set it names.
        /// </summary>
        [XmlIgnore]
        public IList<IWizardItemDef> Pages
        {
            get
            {
                if (this.pages == null)
                {
                    var result = new List<IWizardItemDef>();
                    foreach (object item in this.Items)
                    {
                        var pageSetInfo = item as PageSetInfo;
                        result.Add(pageSetInfo != null ? pageSetInfo.CreatePageSet() : (IWizardItemDef)item);
                    }

                    this.pages = result;
                }

                return this.pages;
            }
        }
    }
}
