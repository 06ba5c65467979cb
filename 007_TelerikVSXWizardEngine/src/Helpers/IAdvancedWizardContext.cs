using Telerik.VSX.Internal.ProjectManagement;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// A wizard context that knows the project, the product and the log of the wizard run.
    /// </summary>
    public interface IAdvancedWizardContext : IWizardContext
    {
        IProjectWrap Project { get; }

        ProductInfo ProductInfo { get; }

        ILogService LogService { get; }
    }
}
