using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine.Actions
{
    /// <summary>
    /// Base of the actions a scenario runs after its wizard finishes.
    /// </summary>
    public abstract class ActionBase : IAction
    {
        /// <summary>
        /// Runs the action with the wizard's context and the action's input arguments.
        /// </summary>
        public abstract void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments);

        /// <summary>
        /// The wizard engine always runs actions with a <see cref="WizardContext"/>.
        /// </summary>
        void IAction.Execute(IWizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            this.Execute((WizardContext)wizardContext, arguments);
        }

        /// <summary>
        /// The value of an input argument; the wizard engine has checked that the action's inputs are there.
        /// </summary>
        protected T GetPropertyValue<T>(string propertyName, IPropertyDataDictionary arguments)
        {
            return (T)arguments[propertyName].Value;
        }
    }
}
