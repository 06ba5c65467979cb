using System;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.VSX.DistributionListing
{
    /// <summary>
    /// Retrives a list of distribution item source informations for specified item names.
    /// </summary>
    public class ReferencesResolver
    {
        /// <summary>
        /// Resolves only the specified references.
        /// </summary>
        /// <param name="referencesNames">The list of atomic references' names to resolve. Each atomic reference could have many
        /// indirect references.</param>
        /// <param name="distribution">The distribution that specifies if a reference is an original one</param>
        /// <returns>The load informations for the resolved refences' dependencies.</returns>
        public IList<string> Resolve(IEnumerable<string> referencesNames, IDistribution distribution)
        {
            ValidateParameter(referencesNames, "references names list");
            ValidateParameter(distribution, "distribution");

            // Load information is collected in discovery order: each named item first, then its
            // providers depth first, with no duplicates.
            List<string> references = new List<string>();

            foreach (var item in distribution.Items)
            {
                // Only items whose simple assembly name appears in the requested list start a
                // walk; names not present in the distribution are ignored without error.
                if (!referencesNames.Contains(item.AssemblyWrap.AssemblyName.Name))
                    continue;

                // The dependency was already resolved if present in the references list.
                if (references.Contains(item.AssemblyWrap.LoadInformation))
                    continue;

                references.Add(item.AssemblyWrap.LoadInformation);
                // Providers are added even when their names are not in the requested list, so
                // indirect dependencies are included in the result.
                GetItemsLoadInfosRecursive(references, referencesNames, item.Providers);
            }

            return references;
        }

        private IList<string> GetItemsLoadInfosRecursive(IList<string> references, IEnumerable<string> itemsNames, IList<IDistributionItem> providers)
        {
            foreach (var provider in providers)
            {
                // The membership check stops cycles among providers as well as repeated visits to
                // shared dependencies.
                if (references.Contains(provider.AssemblyWrap.LoadInformation))
                    continue;

                references.Add(provider.AssemblyWrap.LoadInformation);
                GetItemsLoadInfosRecursive(references, itemsNames, provider.Providers);
            }

            return references;
        }

        private void ValidateParameter(object value, string name)
        {
            if (value == null)
            {
                String exceptionMessage = String.Format("The {0} parameter cannot be null.", name);
                throw new NullReferenceException(exceptionMessage);
            }
        }
    }
}
