using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardEngine.Configuration
{
    /// <summary>
    /// A condition that a scenario file configures by named properties.
    /// </summary>
    public interface IDescribableCondition : ICondition
    {
        void SetProperty(string name, object value);
    }
}
