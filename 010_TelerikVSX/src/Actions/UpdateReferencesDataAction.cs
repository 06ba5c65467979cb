/*
 * Rewrites the wizard's "SelectedAssemblyReferences" list in place with the load information
 * resolved for the chosen reference names. Execute first checks that three required arguments
 * exist. It then stores the context's DistributionInfo and the main assembly load information.
 * Next it builds a Distribution from them through a factory, merges the selected names with the
 * optional required names, and has ReferencesResolver turn those names into load information. The
 * result replaces the contents of the existing list rather than the argument's value, so any
 * holder of that list instance sees the new entries.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class UpdateReferencesDataAction : ActionBase
    {
        /// <summary>
        /// This argument is optional, unlike the three validated keys; when it is absent, no extra
        /// names are added.
        /// </summary>
        private const string RequiredReferencesNamesKey = "RequiredReferencesNames"; 

        protected DistributionInfo DistributionInfo { get; private set; }
        protected string MainAssemblyLoadInfo { get; private set; }

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // Validation runs before any property is assigned, so a missing key throws
            // ArgumentException and leaves DistributionInfo and MainAssemblyLoadInfo untouched.
            this.ValidateInputArguments(arguments);

            // If the context does not implement IWizardContextUIComponentsBase, this cast throws
            // InvalidCastException.
            this.DistributionInfo = ((IWizardContextUIComponentsBase)wizardContext).DistributionInfo;
            this.MainAssemblyLoadInfo = (string)arguments["MainAssemblyLoadInformation"].Value;

            this.UpdateReferencesData(arguments);
        }

        protected virtual void ValidateInputArguments(IPropertyDataDictionary arguments)                
        {            
            this.ValidateArgumentExistance(arguments, "MainAssemblyLoadInformation");
            this.ValidateArgumentExistance(arguments, "SelectedAssemblyReferences");
            this.ValidateArgumentExistance(arguments, "SelectedReferencesNames");
        }

        /// <summary>
        /// Virtual so that a subclass can supply its own factory; GetDistribution calls it once per
        /// Execute.
        /// </summary>
        protected virtual DistributionFactory CreateDistributionFactory()
        {
            var result = new DistributionFactory();
            return result;
        }

        protected void ValidateArgumentExistance(IPropertyDataDictionary arguments, string key)
        {
            if (!arguments.ContainsKey(key))
            {
                string message = string.Format("The {0} argument does not exist.", key);
                throw new ArgumentException(message);
            }
        }


        private void UpdateReferencesData(IPropertyDataDictionary arguments)
        {            
            Distribution distribution = this.GetDistribution();
            IEnumerable<string> referencesNames = this.GetAllReferencesNames(arguments);

            var referencesResolver = new ReferencesResolver();
            IList<string> referencesToAdd = referencesResolver.Resolve(referencesNames, distribution);

            // The value must really be a List<string>, not just any IList, because AddRange is
            // used; Clear then AddRange mutates the shared instance.
            var loadInfos = (List<string>)arguments["SelectedAssemblyReferences"].Value;

            loadInfos.Clear();
            loadInfos.AddRange(referencesToAdd);
        }

        private Distribution GetDistribution()
        {
            DistributionFactory distributionFactory = this.CreateDistributionFactory();
            Distribution result = distributionFactory.CreateDistribution(this.MainAssemblyLoadInfo, this.DistributionInfo);
            return result;
        }

        private IEnumerable<string> GetAllReferencesNames(IPropertyDataDictionary arguments)
        {
            var result = new List<string>();

            // Selected names are copied as given, duplicates included; only required names are
            // checked against the list. For example, selected [A, B] and required [B, C] give [A,
            // B, C].
            var selectedReferencesNames = (IList<string>)arguments["SelectedReferencesNames"].Value;
            result.AddRange(selectedReferencesNames);

            if (arguments.ContainsKey(UpdateReferencesDataAction.RequiredReferencesNamesKey))
            {
                var requiredReferencesNames = (IList<string>)arguments[UpdateReferencesDataAction.RequiredReferencesNamesKey].Value;
                foreach (var referenceName in requiredReferencesNames)
                {
                    if (!result.Contains(referenceName))
                    {
                        result.Add(referenceName);
                    }
                }
            }

            return result;
        }
    }
}
