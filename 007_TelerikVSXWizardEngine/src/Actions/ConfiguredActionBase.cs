using Telerik.VSX.WizardEngine.Configuration;

namespace Telerik.VSX.WizardEngine.Actions
{
    /// <summary>
    /// An action that reads its own configuration from its element in the scenario file.
    /// </summary>
    public abstract class ConfiguredActionBase : ActionBase
    {
        /// <summary>
        /// The action's element in the scenario file; null until the scenario creates the action.
        /// </summary>
        public ActionInfo ActionInfo { get; set; }
    }
}
