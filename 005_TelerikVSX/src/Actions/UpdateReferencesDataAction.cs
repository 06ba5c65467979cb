/*
 * Turns the reference names chosen in the wizard into assembly load information. Execute checks
 * three required arguments and stores the distribution info and the main assembly load info. It
 * then builds the distribution, merges the selected and required names, and resolves them against
 * the distribution. The result is written into the SelectedAssemblyReferences list in place.
 * Because that same list object is refilled rather than replaced, anything already holding it,
 * such as UpdateReferencesAction reading SelectedAssemblyReferences, sees the new contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class UpdateReferencesDataAction : ActionBase
    {
        private const string RequiredReferencesNamesKey = "RequiredReferencesNames";

        protected DistributionInfo DistributionInfo
        {
            get;
            private set;
        }

        protected string MainAssemblyLoadInfo { get; private set; }

        #region Overrides of ActionBase

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            this.ValidateInputArguments(arguments);

            // This cast throws if the context does not implement IWizardContextUIComponentsBase.
            this.DistributionInfo = ((IWizardContextUIComponentsBase)wizardContext).DistributionInfo;
            this.MainAssemblyLoadInfo = (string)arguments["MainAssemblyLoadInformation"].Value;
            
            this.UpdateReferencesData(arguments);
        }

        #endregion Overrides of ActionBase

        private void UpdateReferencesData(IPropertyDataDictionary arguments)
        {
            var distribution = this.GetDistribution();
            var selectedReferencesNames = this.GetAllReferencesNames(arguments);
            
            var referencesResolver = new ReferencesResolver();
            var selectedReferencesLoadInfo = referencesResolver.Resolve(selectedReferencesNames, distribution);

            // Cast to List<string>, so any other list type, such as an array, fails here. The list
            // is cleared and refilled so that the same object stays referenced.
            var selectedAssemblyReferences = (List<string>)arguments["SelectedAssemblyReferences"].Value;
            selectedAssemblyReferences.Clear();
            selectedAssemblyReferences.AddRange(selectedReferencesLoadInfo);
        }

        private Distribution GetDistribution()
        {
            var distributionFactory = this.CreateDistributionFactory();
            return distributionFactory.CreateDistribution(this.MainAssemblyLoadInfo, this.DistributionInfo);
        }

        /// <summary>
        /// Override point for the factory. A new factory is created on each call.
        /// </summary>
        protected virtual DistributionFactory CreateDistributionFactory()
        {
            return new DistributionFactory();
        }

        /// <summary>
        /// Selected names come first, in their given order, with their own duplicates kept.
        /// Required names are appended only if not already present: selected [A, B] and required
        /// [B, C] give [A, B, C].
        /// </summary>
        private IEnumerable<string> GetAllReferencesNames(IPropertyDataDictionary arguments)
        {
            List<string> allRefenreces = new List<string>();

            var selectedReferencesNames = (IList<string>)arguments["SelectedReferencesNames"].Value;
            allRefenreces.AddRange(selectedReferencesNames);

            // RequiredReferencesNames is optional, and when it is absent only the selected names
            // are resolved.
            if (arguments.ContainsKey(RequiredReferencesNamesKey))
            {
                var requiredReferencesNames = (IList<string>)arguments["RequiredReferencesNames"].Value;

                foreach (var requiredReference in requiredReferencesNames)
                {
                    if (!allRefenreces.Contains(requiredReference))
                    {
                        allRefenreces.Add(requiredReference);
                    }
                }
            }

            return allRefenreces;
        }

        /// <summary>
        /// RequiredReferencesNames is not checked here. The method is virtual so that derived
        /// actions can require more keys.
        /// </summary>
        protected virtual void ValidateInputArguments(IPropertyDataDictionary arguments)
        {
            this.ValidateArgumentExistance(arguments, "MainAssemblyLoadInformation");
            this.ValidateArgumentExistance(arguments, "SelectedAssemblyReferences");
            this.ValidateArgumentExistance(arguments, "SelectedReferencesNames");
        }

        protected void ValidateArgumentExistance(IPropertyDataDictionary arguments, string key)
        {
            // Only presence is checked. A key with a null or mistyped value passes and fails later
            // at a cast.
            if (!arguments.ContainsKey(key))
            {
                throw new ArgumentException(string.Format("The {0} argument does not exist.", key));
            }
        }
    }
}
