using System.Collections.Generic;
using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// The object through which the pages of a <see cref="PageSet{TDataStorage}"/> exchange data.
    /// </summary>
    public interface IPageSetDataStorage
    {
        /// <summary>
        /// Receives the arguments coming to and going out from the page set's scenario.
        /// </summary>
        void SetArguments(List<ArgumentInfo> inputs, List<ArgumentInfo> outputs);
    }
}
