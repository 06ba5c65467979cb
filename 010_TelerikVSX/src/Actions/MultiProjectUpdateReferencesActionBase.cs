/*
 * Runs the per-project reference updates of the base class and then does one solution-wide
 * cleanup. After every selected project has been handled, a distributions context built from the
 * solution's storage removes distributions that are no longer used and saves the changes.
 */
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal class MultiProjectUpdateReferencesActionBase<TAction> : MultiProjectActionBase<TAction> where TAction : AdvancedUpdateReferencesAction, new()
    {
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            base.Execute(wizardContext, arguments);
            ISolutionDistributionsContext context = this.CreateSolutionDistributionsContext(wizardContext);
            // Cleanup comes after all projects have been processed, so only distributions left
            // unused after every update are removed. SaveChanges then persists the result.
            context.RemoveUnusedDistributions();
            context.SaveChanges();
        }

        /// <summary>
        /// Virtual hook that lets a derived action supply a different distribution operator to the
        /// cleanup context.
        /// </summary>
        protected virtual ISolutionDistributionOperator CreateSolutionDistributionOperator()
        {
            return new SolutionDistributionOperator();
        }

        private ISolutionDistributionsContext CreateSolutionDistributionsContext(WizardContext context)
        {
            var solutionStorage = SolutionStorageFactory.Create(context);

            var operatorInstance = this.CreateSolutionDistributionOperator();

            var distributionInfo = ((WizardContextUIComponentsBase)context).DistributionInfo;
            return new SolutionDistributionsContext(solutionStorage, operatorInstance, context.LogService, distributionInfo);
        }
    }
}
