/*
 * Routes both action entry points into one abstract Execute that takes an explicit project. The
 * plain overload passes the context's current project. The IProjectAction overload casts its
 * context to WizardContext, which throws for any other implementation.
 */
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal abstract class ProjectActionBase : ActionBase, IProjectAction
    {
        public abstract void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments, IProjectWrap projectWrap);

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            this.Execute(wizardContext, arguments, wizardContext.Project);
        }

        void IProjectAction.Execute(IWizardContext wizardContext, IPropertyDataDictionary arguments, IProjectWrap projectWrap)
        {
            this.Execute((WizardContext)wizardContext, arguments, projectWrap);
        }
    }
}
