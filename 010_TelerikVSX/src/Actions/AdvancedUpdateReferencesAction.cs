/*
 * Builds the list of assembly load information for a reference update, keeping only distribution
 * assemblies that the project already references by name. GetAssemblyReferences marks items in a
 * DistributionAssemblyChecker, then collects the load information of every marked item.
 * CheckShouldAddReference is the virtual test that a subclass can override.
 */
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal abstract class AdvancedUpdateReferencesAction : UpdateReferencesAction
    {
        public AdvancedUpdateReferencesAction()
            : this(new DistributionFactory())
        {
            
        }

        public AdvancedUpdateReferencesAction(DistributionFactory distributionFactory)
            : base(distributionFactory)
        {
            // The parameterless constructor chains here, so every instance has
            // ShouldFilterDistribution set to false.
            this.ShouldFilterDistribution = false;
        }


        protected override IList<string> GetAssemblyReferences(IProjectWrapUIComponents projectWrap, IDistribution distribution)
        {
            var distributionAssemblyChecker = new DistributionAssemblyChecker(distribution.Items);

            foreach (var checkableDistributionItem in distributionAssemblyChecker.Items)
            {
                // Items the project does not reference keep whatever IsChecked state the checker
                // gave them.
                if (this.CheckShouldAddReference(projectWrap, checkableDistributionItem.DistributionItem.AssemblyWrap.AssemblyName))
                {
                    checkableDistributionItem.IsChecked = true;
                }
            }

            var loadInfos = new List<string>();
            // The second loop reads IsChecked rather than repeating the test, so an item that was
            // already checked is included even if the project lacks it.
            foreach (var checkableDistributionItem in distributionAssemblyChecker.Items)
            {
                if (checkableDistributionItem.IsChecked)
                {
                    loadInfos.Add(checkableDistributionItem.DistributionItem.AssemblyWrap.LoadInformation);
                }
            }

            return loadInfos;
        }

        protected virtual bool CheckShouldAddReference(IProjectWrapUIComponents projectWrap, System.Reflection.AssemblyName assemblyName)
        {
            // Only the simple name is passed, so the version and public key of the AssemblyName
            // play no part in the match.
            return projectWrap.GetAssemblyReference(assemblyName.Name) != null;
        }
    }
}
