using System.Collections.Generic;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A group of wizard items that holds the arguments coming to (Input) and going out from
    /// (Output) its scenario.
    /// </summary>
    public class PageSet : WizardItemContainer
    {
        public List<ArgumentInfo> Input { get; set; }

        public List<ArgumentInfo> Output { get; set; }
    }
}
