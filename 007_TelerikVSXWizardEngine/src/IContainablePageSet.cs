using System.Collections.Generic;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// A page set that can be added to another page set and takes its arguments.
    /// </summary>
    public interface IContainablePageSet : IWizardItemContainer
    {
        void SetArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs);

        void PopulateArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs);
    }
}
