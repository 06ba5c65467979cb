/*
 * Abstract wizard action that brings a project's assembly references in line with a product
 * distribution. Execute stores the context and arguments, reads the main assembly load
 * information, and builds the distribution, filtered by default. It then calls UpdateReferences,
 * which depends on all of that stored state. UpdateReferences takes the user-selected references,
 * or else every item of the distribution, and may let an in-project manager rewrite that list. It
 * then passes the list through solution-level handling and finally hands it to an
 * ApplicationReferenceManager, which uses CheckShouldRemoveReference to decide removals. Most
 * steps are virtual so that derived actions can replace them.
 */
using Microsoft.VisualStudio.PlatformUI;
using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.WizardFramework;

namespace Telerik.VSX.Actions
{
    internal abstract class UpdateReferencesAction : ProjectActionBase
    {
        /// <summary>
        /// Builds the complete distribution in GetDistribution. The parameterless constructor
        /// creates a new factory, while the other constructor takes one from the caller.
        /// </summary>
        private readonly DistributionFactory distributionFactory;

        #region Constructors & Destructor

        public UpdateReferencesAction()
            : this(new DistributionFactory())
        {
        }
        /// <summary>
        /// Filtering and hint-path enforcement both start enabled. Derived classes can change them
        /// through the protected setters before GetDistribution and CreateReferenceManager read
        /// them.
        /// </summary>
        public UpdateReferencesAction(DistributionFactory distributionFactory)
        {
            this.distributionFactory = distributionFactory;
            this.ShouldFilterDistribution = true;
            this.ShouldEnsureHintPaths = true;
        }

        #endregion Constructors & Destructor

        #region Properties

        /// <summary>
        /// Short name given to the in-project reference manager. Each derived action supplies its
        /// own.
        /// </summary>
        protected abstract string MainAssemblyShortName { get; }

        /// <summary>
        /// Null when the MainAssemblyLoadInformation argument is absent. It is reassigned on each
        /// Execute and used both to build the distribution and to look up the main assembly wrap.
        /// </summary>
        protected virtual string MainAssemblyLoadInfo { get; private set; }

        protected bool ShouldEnsureHintPaths { get; set; }

        protected virtual IWizardContextUIComponentsBase WizardContext { get; private set; }

        protected virtual IPropertyDataDictionary Arguments { get; private set; }

        protected bool ShouldFilterDistribution { get; set; }

        /// <summary>
        /// Read from Arguments on every access, so it is only valid after Execute has set
        /// Arguments. It is false when the key is missing.
        /// </summary>
        protected virtual bool ShouldAddDistributionToSolution
        {
            get
            {
                return this.GetShouldAddDistributionToSolution();
            }
        }

        protected virtual IDistribution Distribution { get; private set; }

        #endregion Properties

        #region Overrides of ProjectActionBase

        /// <summary>
        /// Order matters: GetMainAssemblyLoadInfo reads Arguments, and GetDistribution reads
        /// MainAssemblyLoadInfo and WizardContext, so those assignments must come first. The casts
        /// throw if the context or project is not the UI-components variant.
        /// </summary>
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments, IProjectWrap project)
        {
            this.WizardContext = (WizardContextUIComponentsBase)(object)wizardContext;
            this.Arguments = arguments;
            this.MainAssemblyLoadInfo = this.GetMainAssemblyLoadInfo();
            this.Distribution = this.GetDistribution();
            this.UpdateReferences((IProjectWrapUIComponents)project);
        }

        #endregion Overrides of ProjectActionBase

        protected virtual void UpdateReferences(IProjectWrapUIComponents projectWrap)
        {
            IList<string> assemblyReferences;

            // Only a missing SelectedAssemblyReferences key falls back to the distribution. An
            // empty selected list is used as it is.
            if (!this.TryGettingUserSelectedAssemblyReferences(out assemblyReferences))
            {
                assemblyReferences = this.GetAssemblyReferences(projectWrap, this.Distribution);
            }

            bool shouldHandleInProjectReferences = this.GetShouldHandleInProjectReferences(projectWrap);

            if (shouldHandleInProjectReferences)
            {
                // This manager is created only when the ShouldHandleInProjectReferences argument
                // is true.
                var inProjectReferenceManager = this.GetInProjectReferenceManager((IAdvancedWizardContext)this.WizardContext, projectWrap, this.Distribution);

                try
                {
                    this.HandleInProjectReferences(inProjectReferenceManager, ref assemblyReferences);
                }
                catch (InProjectReferenceManagerException ex)
                {
                    // Manager failures are rethrown as ActionFailedException with the original
                    // exception as inner exception. Other exceptions pass through unchanged.
                    throw new ActionFailedException(ex.Message, ex);
                }
            }

            try
            {
                this.HandleSolutionReferences(projectWrap, ref assemblyReferences);
            }
            catch (System.IO.PathTooLongException)
            {
                MessageBox.Show("Solution directory too long. Consider reducing the name or changing the location of the solution in order to take advantage of the feature.", "Failed to add distribution to solution", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            catch (Exception ex)
            {
                var advancedWizardContext = (IAdvancedWizardContext)this.WizardContext;
                var report = new ErrorReport(ex, advancedWizardContext.ProductInfo.ProductCode, advancedWizardContext.ProductInfo.ProductName, "Failed to handle solution references.", string.Empty);
                new ErrorReporter().Report(report, true);
            }

            // The final list, after in-project and solution rewrites, is what gets applied to the
            // project.
            var referenceManager = this.CreateReferenceManager(projectWrap, assemblyReferences);
            referenceManager.UpdateReferences();

            if (shouldHandleInProjectReferences)
            {
                // Runs only after in-project handling, and drops the shared AssemblyWrapFactory
                // cache so that later lookups do not reuse earlier results.
                this.InvalidateAssemblyWrapFactory();
            }

            projectWrap.ResetReferenceDependencies();
        }

        protected virtual IAssemblyWrap GetMainAssemblyWrap()
        {
            return AssemblyWrapFactory.Instance.GetAssembly(this.MainAssemblyLoadInfo);
        }

        /// <summary>
        /// The list is rewritten to solution-based references only when adding to the solution is
        /// requested and the main assembly is of Global type. Otherwise, the solution reference
        /// dependencies stored for this project GUID are cleaned.
        /// </summary>
        protected virtual void HandleSolutionReferences(IProjectWrapUIComponents projectWrap, ref IList<string> assemblyReferences)
        {
            IAssemblyWrap assemblyWrap = this.GetMainAssemblyWrap();
            ISolutionReferenceManager solutionReferenceManager = this.CreateSolutionReferenceManager();

            if (this.ShouldAddDistributionToSolution && (assemblyWrap.Type == AssemblyWrapType.Global))
            {
                assemblyReferences = solutionReferenceManager.CreateSolutionBasedReferences(assemblyWrap, assemblyReferences, this.WizardContext.DistributionInfo, projectWrap.ProjectGuid);
            }
            else
            {
                solutionReferenceManager.CleanSolutionReferenceDependencies(projectWrap.ProjectGuid);
            }
        }

        /// <summary>
        /// Returns false with an empty array when the key is missing. Otherwise it returns the list
        /// object held in the arguments, not a copy.
        /// </summary>
        protected virtual bool TryGettingUserSelectedAssemblyReferences(out IList<string> assemblyReferences)
        {
            if (!this.Arguments.ContainsKey("SelectedAssemblyReferences"))
            {
                assemblyReferences = new string[0];
                return false;
            }

            assemblyReferences = (IList<string>)this.Arguments["SelectedAssemblyReferences"].Value;

            return true;
        }

        protected virtual ISolutionReferenceManager CreateSolutionReferenceManager()
        {
            // One storage instance is shared by the distribution context and the reference
            // manager, so both work on the same solution data.
            var solutionStorage = SolutionStorageFactory.Create(this.WizardContext);
            var operatorForSolutionDistributions = this.CreateSolutionDistributionOperator();
            var contextForSolutionDistributions = new SolutionDistributionsContext(solutionStorage, operatorForSolutionDistributions, ((IAdvancedWizardContext)this.WizardContext).LogService, this.WizardContext.DistributionInfo);
            return new SolutionReferenceManager(solutionStorage, contextForSolutionDistributions);
        }

        protected virtual ISolutionDistributionOperator CreateSolutionDistributionOperator()
        {
            return new SolutionDistributionOperator();
        }

        protected virtual InProjectReferenceManager GetInProjectReferenceManager(IAdvancedWizardContext wizardContext, IProjectWrapUIComponents projectWrap, IDistribution distribution)
        {
            // The manager is built from the stored WizardContext and Distribution together with
            // MainAssemblyShortName.
            return new InProjectReferenceManager((IAdvancedWizardContext)this.WizardContext, projectWrap, this.Distribution, this.MainAssemblyShortName);
        }

        protected virtual void HandleInProjectReferences(InProjectReferenceManager inprojectReferenceManager, ref IList<string> assemblyReferences)
        {
            // The manager can replace the list through ref, and the replacement reaches the caller.
            inprojectReferenceManager.UpdateReferences(ref assemblyReferences);
        }

        protected virtual void InvalidateAssemblyWrapFactory()
        {
            AssemblyWrapFactory.Instance.Invalidate();
        }

        /// <summary>
        /// Yields one load-information string per distribution item, in item order. An empty
        /// distribution gives an empty list.
        /// </summary>
        protected virtual IList<string> GetAssemblyReferences(IProjectWrapUIComponents projectWrap, IDistribution distribution)
        {
            List<string> assemblyReferences = new List<string>();
            foreach (IDistributionItem distributionItem in distribution.Items)
            {
                assemblyReferences.Add(distributionItem.AssemblyWrap.LoadInformation);
            }
            return assemblyReferences;
        }

        /// <summary>
        /// Uses MainAssemblyLoadInfo, so it must run after that property has been assigned.
        /// </summary>
        protected virtual IDistribution GetDistribution()
        {
            var completeDistribution = this.distributionFactory.CreateDistribution(this.MainAssemblyLoadInfo, this.WizardContext.DistributionInfo);
            return this.FilterDistributionIfNeeded(completeDistribution);
        }

        protected virtual IDistribution FilterDistributionIfNeeded(IDistribution completeDistribution)
        {
            // When filtering is off, the unfiltered distribution is returned.
            if (!this.ShouldFilterDistribution)
            {
                return completeDistribution;
            }

            var constraints = new DistributionConstraints(this.WizardContext.DistributionInfo);
            // The constraints come from the same DistributionInfo that was used to create the
            // complete distribution.
            return new FilteredDistribution(completeDistribution, constraints);
        }

        /// <summary>
        /// CheckShouldRemoveReference is passed as the removal predicate. ShouldEnsureHintPaths is
        /// copied once, when the manager is created.
        /// </summary>
        protected virtual ApplicationReferenceManager CreateReferenceManager(IProjectWrapUIComponents projectWrap, IList<string> assemblyReferenceKeys)
        {
            return new ApplicationReferenceManager((IAdvancedWizardContext)this.WizardContext, projectWrap, assemblyReferenceKeys, this.CheckShouldRemoveReference)
            {
                ShouldEnsureHintPaths = this.ShouldEnsureHintPaths
            };
        }

        /// <summary>
        /// Defaults to false when the key is missing. The project argument is not consulted.
        /// </summary>
        protected virtual bool GetShouldHandleInProjectReferences(IProjectWrap projectWrap)
        {
            bool shouldHandleInProjectReferences = false;
            const string key = "ShouldHandleInProjectReferences";
            if (this.Arguments.ContainsKey(key))
            {
                shouldHandleInProjectReferences = (bool)this.Arguments[key].Value;
            }

            return shouldHandleInProjectReferences;
        }

        /// <summary>
        /// With a mask "Foo.", a reference named "Foo.Tools" is always kept. Otherwise a reference
        /// is removed when its assembly conforms to the distribution or its name matches a
        /// DistributionInfo mask. A reference with no assembly name can still be removed through
        /// the mask check.
        /// </summary>
        protected virtual bool CheckShouldRemoveReference(IReferenceInfo referenceInfo)
        {
            if (this.IsOtherProductAllowedReference(referenceInfo.ReferenceName))
            {
                return false;
            }

            var assemblyName = referenceInfo.GetAssemblyName();

            bool isInDistribution = false;
            if (assemblyName != null)
            {
                isInDistribution = this.Distribution.CheckAssemblyConforms(assemblyName, false);
            }

            bool wildCardMatchesReferenceName = this.WizardContext.DistributionInfo.CheckReferenceNameMatchesAssemblyNameMasks(referenceInfo.ReferenceName);

            return isInDistribution || wildCardMatchesReferenceName;
        }

        /// <summary>
        /// Empty by default, which turns off the exemption in IsOtherProductAllowedReference.
        /// </summary>
        protected virtual string OtherProductAllowedReferenceMask
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Case-insensitive prefix test, not a wildcard: with mask "Foo.", the name "foo.Bar"
        /// matches but "XFoo.Bar" does not. A null or empty name, or an empty mask, gives false.
        /// </summary>
        protected bool IsOtherProductAllowedReference(string referenceName)
        {
            if (string.IsNullOrEmpty(referenceName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.OtherProductAllowedReferenceMask))
            {
                return false;
            }

            if (referenceName.StartsWith(this.OtherProductAllowedReferenceMask, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        private bool GetShouldAddDistributionToSolution()
        {
            const string key = "ShouldAddDistributionToSolution";

            bool shouldAddDistributionToSolution = false;
            if (this.Arguments.ContainsKey(key))
            {
                shouldAddDistributionToSolution = (bool)this.Arguments[key].Value;
            }

            return shouldAddDistributionToSolution;
        }

        /// <summary>
        /// Returns null when the key is missing. Here that is not an error, unlike in
        /// UpdateReferencesDataAction.
        /// </summary>
        private string GetMainAssemblyLoadInfo()
        {
            const string key = "MainAssemblyLoadInformation";

            string mainAssemblyLoadInfo = null;
            if (this.Arguments.ContainsKey(key))
            {
                mainAssemblyLoadInfo = (string)this.Arguments[key].Value;
            }

            return mainAssemblyLoadInfo;
        }
    }
}
