using System.Collections.Generic;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;

namespace Telerik.VSX.WizardFramework
{
    /// <summary>
    /// This condition is used to define an optional step for a wizard depending whether a project list is empty or not.
    /// </summary>
    public abstract class ProjectSelectedCondition : IDescribableCondition
    {
        protected abstract List<string> ProjectListArgumentKeys { get; }

        /// <summary>
        /// Returns false as soon as any listed key holds a non-empty project list, so the optional
        /// step is shown only when every list is missing, null or empty. No keys at all gives true.
        /// </summary>
        public bool Check(IPropertyDataDictionary allPropertyData)
        {
            foreach (var argumentKey in this.ProjectListArgumentKeys)
            {
                if (allPropertyData.ContainsKey(argumentKey))
                {
                    // The cast throws if the stored value is not a List<IProjectWrapUIComponents>.
                    List<IProjectWrapUIComponents> projects = (List<IProjectWrapUIComponents>)allPropertyData[argumentKey].Value;
                    if (projects != null && projects.Count > 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// No-op by default; subclasses take scenario parameters here.
        /// </summary>
        public virtual void SetProperty(string name, object value)
        {
        }
    }
}
