/*
 * Installs into the global assembly cache the design-time assemblies of the selected distribution
 * that are not there yet, then logs each outcome against the current solution. Execute stores the
 * wizard context and the main assembly load information. Only when the
 * ShouldAddDesignAssembliesToGAC argument is true does it build the distribution, ask the
 * design-assembly helper which designer assemblies are missing, and pass their load information to
 * the GAC operator one at a time. Every attempt is logged as a success or a warning, and the
 * shared assembly cache is refreshed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Telerik.VSX.Helpers;
using Telerik.VSX.Helpers.GlobalAssemblyCache;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    public class AddDesignAssembliesToGACAction : ActionBase
    {
        protected const string DesignAssemblyLogTitle = "Design Assembly";
        /// <summary>
        /// The {0} placeholder in both detail formats receives the load information string of the
        /// assembly that was processed.
        /// </summary>
        protected const string DesignAssemblyLogDetail = "Added {0} design assembly to GAC.";
        private const string DesignAssemblyLogWarningDetail = "Failed to add {0} design assembly to GAC.";

        private string mainAssemblyLoadInfo;
        private IGacOperator gacOperator;
        private IFileOperator fileOperator;
        
        protected WizardContextUIComponentsBase WizardContext { get; private set; }

        /// <summary>
        /// Created lazily on first use from the Visual Studio version reported by DTE. It is
        /// virtual, so a derived action can supply a different operator.
        /// </summary>
        protected virtual IGacOperator GacOperator
        {
            get
            {
                if (this.gacOperator == null)
                {
                    this.gacOperator = new GacUtilExecutor(this.WizardContext.DTE.Version);
                }
                return this.gacOperator;
            }
        }

        private IFileOperator FileOperator
        {
            get
            {
                if (this.fileOperator == null)
                {
                    this.fileOperator = new FileOperator();
                }
                return this.fileOperator;
            }
        }

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            // The context must be a WizardContextUIComponentsBase, because DistributionInfo and
            // LogService are read from it later; any other context type throws
            // InvalidCastException here.
            this.WizardContext = (WizardContextUIComponentsBase)wizardContext;

            this.mainAssemblyLoadInfo = this.GetPropertyValue<string>("MainAssemblyLoadInformation", arguments);

            var shouldAddDesignAssembliesToGAC = this.GetPropertyValue<bool>("ShouldAddDesignAssembliesToGAC", arguments);
            if (shouldAddDesignAssembliesToGAC)
            {
                this.AddDesignAssembliesToGAC();

                // The cache is refreshed whenever the flag is true, even if no assembly was
                // missing or every add failed.
                AssemblyCache.Instance.Refresh();
            }
        }

        /// <summary>
        /// Each assembly is added independently: a failed add is only logged as a warning, and the
        /// loop goes on with the rest.
        /// </summary>
        protected virtual void AddAssembliesToGAC(IEnumerable<string> assemblyLoadInformations)
        {
            foreach (var assemblyLoadInformation in assemblyLoadInformations)
            {
                var isSuccessfull = this.GacOperator.AddAssemblyToGAC(assemblyLoadInformation);

                this.LogResult(isSuccessfull, assemblyLoadInformation);
            }
        }

        /// <summary>
        /// The log entry is grouped under the solution's file name without its extension, or under
        /// an empty title when DTE has no solution.
        /// </summary>
        protected string GetLogEntryTitle()
        {
            var solution = this.WizardContext.DTE.Solution;
            if (solution != null)
            {
                return this.FileOperator.GetFileNameWithoutExtension(solution.FileName);
            }

            return string.Empty;
        }

        private void AddDesignAssembliesToGAC()
        {
            var distributionFactory = new DistributionListing.DistributionFactory();
            var distribution = distributionFactory.CreateDistribution(this.mainAssemblyLoadInfo, this.WizardContext.DistributionInfo);

            var distributionContraints = new DistributionListing.DistributionConstraints(this.WizardContext.DistributionInfo);
            var designAssemblyGacHelper = new DesignAssemblyGacHelper(distribution, distributionContraints);

            // Only designer assemblies that the helper reports as absent from the GAC are
            // returned, so assemblies that are already installed are never re-added.
            var designAssemblies = designAssemblyGacHelper.GetDesignerAssembliesMissingFromGAC();

            // On an empty result nothing is handed to AddAssembliesToGAC and nothing is logged.
            if (designAssemblies.Count > 0)
            {
                this.AddAssembliesToGAC(designAssemblies.Select(x => x.LoadInformation));
            }
        }

        private void LogResult(bool successfull, string loadInformation)
        {
            if (successfull)
            {
                this.WizardContext.LogService.Success(this.GetLogEntryTitle(), AddDesignAssembliesToGACAction.DesignAssemblyLogTitle, string.Format(AddDesignAssembliesToGACAction.DesignAssemblyLogDetail, loadInformation));
            }
            else
            {
                this.WizardContext.LogService.Warning(this.GetLogEntryTitle(), AddDesignAssembliesToGACAction.DesignAssemblyLogTitle, string.Format(AddDesignAssembliesToGACAction.DesignAssemblyLogWarningDetail, loadInformation));
            }
        }
    }
}
