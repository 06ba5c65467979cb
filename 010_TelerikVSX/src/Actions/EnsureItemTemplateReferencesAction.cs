/*
 * Makes sure the current project references the assemblies that an item template needs. Init reads
 * the arguments, fails when no main assembly load information is given, and builds the
 * distribution from it. System references are added straight to the VSProject's reference list.
 * For distribution references, the distribution's items whose simple assembly names were requested
 * are reduced to their load information and, when the distribution is solution based, turned into
 * solution-based references. The resulting list is then handed to ApplicationReferenceManager with
 * hint paths enforced. Each reference step runs only when its argument was supplied.
 */
using System.Collections.Generic;
using VSLangProj;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.WizardEngine.Actions;
using System;

namespace Telerik.VSX.Actions
{
    internal class EnsureItemTemplateReferencesAction : ActionBase
    {
        private const string RequiredSystemReferencesPropertyKey = "RequiredSystemReferences";

        static readonly char[] ReferenceSeparators = new[] { ';' };

        private Distribution distribution;
        /// <summary>
        /// Both reference lists stay null when their argument is absent; Execute uses that null to
        /// skip the matching step.
        /// </summary>
        private IList<string> requiredDistributionReferences;
        private IList<string> requiredSystemReferences;
        /// <summary>
        /// Stays false unless the IsDistributionSolutionBased argument is present, and its value
        /// must be a boxed bool.
        /// </summary>
        private bool isDistributionSolutionBased;

        public VSProject Project { get; private set; }
        protected WizardContext WizardContext { get; set; }

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            this.Init(wizardContext, arguments);

            if (this.requiredSystemReferences != null)
            {
                this.EnsureSystemReferences();
            }

            if (this.requiredDistributionReferences != null)
            {
                this.EnsureDistributionReferences();
            }
        }

        /// <summary>
        /// The `as` cast yields null when the DTE project's object is not a VSProject;
        /// EnsureSystemReferences then does nothing.
        /// </summary>
        protected virtual VSProject GetVSProject(WizardContext wizardContext)
        {
            return wizardContext.Project.DteProject.Object as VSProject;
        }

        /// <summary>
        /// Wires solution storage, a distribution operator, the context's log service and
        /// distribution info into one SolutionDistributionsContext, then builds the reference
        /// manager over the same storage.
        /// </summary>
        protected virtual SolutionReferenceManager CreateSolutionReferenceManager()
        {
            var solutionStorage = SolutionStorageFactory.Create(this.WizardContext);

            var opeator = new SolutionDistributionOperator();
            var distributionInfo = ((IWizardContextUIComponentsBase)this.WizardContext).DistributionInfo;
            var distributionsContext = new SolutionDistributionsContext(solutionStorage, opeator, WizardContext.LogService, distributionInfo);

            var referenceManager = new SolutionReferenceManager(solutionStorage, distributionsContext);

            return referenceManager;
        }

        protected virtual DistributionFactory CreateDistributionFactory()
        {
            var factory = new DistributionFactory();

            return factory;
        }

        /// <summary>
        /// Splits on ';' and drops empty entries, so "System.Xml;;System.Data;" becomes
        /// ["System.Xml", "System.Data"].
        /// </summary>
        private static IList<string> GetRequiredReferences(string requiredReferencesString)
        {
            return new List<string>(requiredReferencesString.Split(EnsureItemTemplateReferencesAction.ReferenceSeparators, StringSplitOptions.RemoveEmptyEntries));
        }

        private void Init(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            var mainFileVersion = string.Empty;
            if (arguments.ContainsKey("MainAssemblyLoadInformation"))
            {
                mainFileVersion = (string)arguments["MainAssemblyLoadInformation"].Value;
            }

            // An absent argument and an empty value both end up here, and the exception stops the
            // action before any reference is touched.
            if (string.IsNullOrEmpty(mainFileVersion))
            {
                throw new Exception("No Telerik version detected. Please install Telerik components.");
            }

            var factory = this.CreateDistributionFactory();
            var distributionInfo = ((WizardContextUIComponentsBase)wizardContext).DistributionInfo;
            // The distribution is created from the main assembly's load information together with
            // the wizard's distribution info, and both reference steps read from it.
            this.distribution = factory.CreateDistribution(mainFileVersion, distributionInfo);

            if (arguments.ContainsKey("RequiredDistributionReferences"))
            {
                this.requiredDistributionReferences = GetRequiredReferences((string)arguments["RequiredDistributionReferences"].Value);
            }

            if (arguments.ContainsKey(RequiredSystemReferencesPropertyKey))
            {
                this.requiredSystemReferences = GetRequiredReferences((string)arguments[RequiredSystemReferencesPropertyKey].Value);
            }

            if (arguments.ContainsKey("IsDistributionSolutionBased"))
            {
                this.isDistributionSolutionBased = (bool)arguments["IsDistributionSolutionBased"].Value;
            }

            this.Project = this.GetVSProject(wizardContext);
            this.WizardContext = wizardContext;
        }

        private void EnsureDistributionReferences()
        {
            var references = this.GetDistributionReferences();

            if(this.isDistributionSolutionBased)
            {
                references = this.GetSolutionBasedReferences(references);
            }

            // Hint paths are enforced before UpdateReferences runs, so the manager applies them to
            // every reference in the list.
            var manager = new ApplicationReferenceManager(this.WizardContext, references);
            manager.ShouldEnsureHintPaths = true;
            manager.UpdateReferences();
        }

        /// <summary>
        /// Keeps distribution order and matches on the simple assembly name with exact,
        /// case-sensitive comparison. For example, with required ["A", "B"] and items A, C, B, the
        /// result is the load information of A and of B. Repeated load information is added only
        /// once.
        /// </summary>
        private IList<string> GetDistributionReferences()
        {
            var references = new List<string>();

            foreach (var item in this.distribution.Items)
            {
                if (!this.requiredDistributionReferences.Contains(item.AssemblyWrap.AssemblyName.Name))
                {
                    continue;
                }

                if (references.Contains(item.AssemblyWrap.LoadInformation))
                {
                    continue;
                }

                references.Add(item.AssemblyWrap.LoadInformation);

                this.GetDistributionReferencesRecursive(this.requiredDistributionReferences, item.Providers);
            }

            return references;
        }

        /// <summary>
        /// Walks the provider tree depth first. Each call keeps its own list, and subtree results
        /// are appended to it, so an assembly is skipped only when this call has already collected
        /// it.
        /// </summary>
        private IList<AssemblyWrap> GetDistributionReferencesRecursive(IList<string> requiredDistributionReferences, IList<IDistributionItem> distribution)
        {
            var resultTelerikProviders = new List<AssemblyWrap>();

            foreach (var item in distribution)
            {
                if (resultTelerikProviders.Contains(item.AssemblyWrap))
                {
                    continue;
                }

                resultTelerikProviders.Add(item.AssemblyWrap);
                resultTelerikProviders.AddRange(this.GetDistributionReferencesRecursive(requiredDistributionReferences, item.Providers));
            }

            return resultTelerikProviders;
        }

        private void EnsureSystemReferences()
        {
            if (this.Project == null)
            {
                return;
            }

            // Each name is passed to References.Add exactly as it was written in the argument
            // string.
            foreach (var systemAssembly in this.requiredSystemReferences)
            {
                this.Project.References.Add(systemAssembly);
            }
        }

        private IList<string> GetSolutionBasedReferences(IList<string> references)
        {
            var referenceManager = this.CreateSolutionReferenceManager();

            var distributionInfo = ((IWizardContextUIComponentsBase)this.WizardContext).DistributionInfo;
            var projectGuid = this.WizardContext.Project.ProjectGuid;

            // The returned list replaces the plain load-information list, and is built from the
            // distribution's root assembly, the wrapped references, the distribution info and the
            // current project's GUID.
            var solutionBasedReferences = referenceManager.CreateSolutionBasedReferences(this.distribution.RootAssembly, references, distributionInfo, projectGuid);

            return solutionBasedReferences;
        }
    }
}
