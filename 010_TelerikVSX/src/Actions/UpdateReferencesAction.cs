/*
 * Updates a project's assembly references so they match a product distribution chosen through
 * wizard arguments. Execute stores the wizard context and arguments, reads the main assembly load
 * information, builds the distribution (filtered by default) and then calls UpdateReferences.
 * UpdateReferences starts from the user-selected reference list, or else from every distribution
 * item. It lets the in-project manager and then the solution reference manager replace that list
 * in turn, and hands the result to an ApplicationReferenceManager. That manager also receives
 * CheckShouldRemoveReference as its test for existing references.
 */
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.SolutionManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Actions;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System;
using System.Windows;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.WizardEngine.Helpers;

namespace Telerik.VSX.Actions
{
    internal abstract class UpdateReferencesAction : ProjectActionBase
    {
        /// <summary>
        /// Used only by GetDistribution to build the complete distribution; the parameterless
        /// constructor supplies a new factory, and the other constructor lets a caller pass its
        /// own.
        /// </summary>
        private readonly DistributionFactory distributionFactory;

        public UpdateReferencesAction() : this(new DistributionFactory())
        {
        }

        public UpdateReferencesAction(DistributionFactory distributionFactory)
        {
            this.distributionFactory = distributionFactory;
            // Filtering and hint-path enforcement are on by default; derived types can turn either
            // off through the protected setters.
            ShouldFilterDistribution = true;
            ShouldEnsureHintPaths = true;
        }

        /// <summary>
        /// Set in Execute from the "MainAssemblyLoadInformation" argument and null when that
        /// argument is absent; it keys both the distribution and the main assembly wrap.
        /// </summary>
        protected virtual string MainAssemblyLoadInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Copied onto the ApplicationReferenceManager in CreateReferenceManager.
        /// </summary>
        protected bool ShouldEnsureHintPaths
        {
            get;
            set;
        }

        protected virtual IWizardContextUIComponentsBase WizardContext
        {
            get;
            private set;
        }

        protected virtual IPropertyDataDictionary Arguments
        {
            get;
            private set;
        }

        protected bool ShouldFilterDistribution
        {
            get;
            set;
        }

        /// <summary>
        /// Reread from the arguments on every access; false when the
        /// "ShouldAddDistributionToSolution" argument is missing.
        /// </summary>
        protected virtual bool ShouldAddDistributionToSolution
        {
            get
            {
                return this.GetShouldAddDistributionToSolution();
            }
        }

        /// <summary>
        /// Assigned once per Execute and read by reference building, in-project handling and
        /// CheckShouldRemoveReference.
        /// </summary>
        protected virtual IDistribution Distribution
        {
            get;
            private set;
        }

        protected abstract string MainAssemblyShortName { get; }

        /// <summary>
        /// Reference-name prefix that is kept whatever the distribution says; the empty default
        /// turns the check off in IsOtherProductAllowedReference.
        /// </summary>
        protected virtual string OtherProductAllowedReferenceMask
        {
            get
            {
                return string.Empty;
            }
        }

        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments, IProjectWrap project)
        {
            this.WizardContext = (IWizardContextUIComponentsBase)wizardContext;
            this.Arguments = arguments;

            // The order matters: GetDistribution reads MainAssemblyLoadInfo, and UpdateReferences
            // reads Distribution, so both must be set first.
            this.MainAssemblyLoadInfo = this.GetMainAssemblyLoadInfo();
            this.Distribution = this.GetDistribution();

            this.UpdateReferences((IProjectWrapUIComponents)project);
        }

        protected virtual void UpdateReferences(IProjectWrapUIComponents projectWrap)
        {
            IList<string> projectReferenceKeys;

            // A user selection takes precedence; only when "SelectedAssemblyReferences" is absent
            // is the list built from all distribution items.
            if (!this.TryGettingUserSelectedAssemblyReferences(out projectReferenceKeys))
            {
                projectReferenceKeys = this.GetAssemblyReferences(projectWrap, this.Distribution);
            }

            bool isInProjectHandled = this.GetShouldHandleInProjectReferences(projectWrap);

            if (isInProjectHandled)
            {
                var inprojectReferenceManager = this.GetInProjectReferenceManager(this.WizardContext, projectWrap, this.Distribution);
                
                try
                {
                    // Passed by ref so the in-project manager can replace the list before solution
                    // handling sees it.
                    this.HandleInProjectReferences(inprojectReferenceManager, ref projectReferenceKeys);
                }
                catch (InProjectReferenceManagerException ex)
                {
                    // Rewrapped so the wizard gets an ActionFailedException with the same message;
                    // other exception types pass through unchanged.
                    throw new ActionFailedException(ex.Message, ex);
                }
            }

            try
            {
                this.HandleSolutionReferences(projectWrap, ref projectReferenceKeys);
            }
            catch (System.IO.PathTooLongException)
            {
                // A too-long path shows a message and ends the update early, so no references are
                // applied and dependencies are not reset.
                ShowSolutionDirectoryTooLongMessage();
                return; 
            }
            catch (Exception ex)
            {
                // Any other failure is reported, and the update goes on with the list as it stood
                // when the exception was thrown.
                ErrorReport errorReport = new ErrorReport(ex, this.WizardContext.ProductInfo.ProductCode, this.WizardContext.ProductInfo.ProductName, "Failed to handle solution references.", string.Empty);
                var errorReporter = new ErrorReporter();
                errorReporter.Report(errorReport, true);
            }

            var referenceManager = this.CreateReferenceManager(projectWrap, projectReferenceKeys);
            referenceManager.UpdateReferences();

            if (isInProjectHandled)
            {
                // After in-project handling, the singleton AssemblyWrapFactory is told to
                // invalidate, so later lookups do not rely on wraps obtained before that step.
                this.InvalidateAssemblyWrapFactory();
            }

            // In order to perform correct dependency checks in the Wizard context.
            projectWrap.ResetReferenceDependencies(); 
        }

        /// <summary>
        /// Kept apart so that updating the references needs the WPF assemblies only when this
        /// message is shown.
        /// </summary>
        private static void ShowSolutionDirectoryTooLongMessage()
        {
            MessageBox.Show("Solution directory too long. Consider reducing the name or changing the location of the solution in order to take advantage of the feature.", "Failed to add distribution to solution", MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        protected virtual Telerik.VSX.Internal.Assembly.IAssemblyWrap GetMainAssemblyWrap()
        {
            // Resolved through the shared AssemblyWrapFactory singleton, keyed by the main
            // assembly load information.
            var wrap = AssemblyWrapFactory.Instance.GetAssembly(this.MainAssemblyLoadInfo);
            return wrap;
        }

        protected virtual void HandleSolutionReferences(IProjectWrapUIComponents projectWrap, ref IList<string> assemblyReferences)
        {
            var mainAssemblyWrap = this.GetMainAssemblyWrap();

            ISolutionReferenceManager solutionReferenceHandler = this.CreateSolutionReferenceManager();

            // Solution-based references are created only when the argument asks for them and the
            // main assembly is a regular assembly; otherwise the solution reference dependencies
            // recorded for this project GUID are cleaned.
            if (this.ShouldAddDistributionToSolution && mainAssemblyWrap.Type == AssemblyWrapType.RegularAssembly)
            {
                assemblyReferences = solutionReferenceHandler.CreateSolutionBasedReferences(mainAssemblyWrap, 
                    assemblyReferences, 
                    this.WizardContext.DistributionInfo,
                    projectWrap.ProjectGuid);
            }
            else
            {
                solutionReferenceHandler.CleanSolutionReferenceDependencies(projectWrap.ProjectGuid);
            }
        }

        protected virtual bool TryGettingUserSelectedAssemblyReferences(out IList<string> assemblyReferences)
        {
            if (!this.Arguments.ContainsKey("SelectedAssemblyReferences"))
            {
                // An empty list plus false tells UpdateReferences to fall back to the distribution
                // items.
                assemblyReferences = new string[] { };
                return false;
            }

            // The cast throws InvalidCastException if the argument value is not an IList<string>.
            assemblyReferences = (IList<string>)this.Arguments["SelectedAssemblyReferences"].Value;
            return true;
        }

        protected virtual ISolutionReferenceManager CreateSolutionReferenceManager()
        {
            // The same storage instance is shared by the distributions context and the returned
            // manager.
            var solutionStorage = SolutionStorageFactory.Create(this.WizardContext);
            var solutionDistributionOperator = this.CreateSolutionDistributionOperator();

            var solutionDistributionsContext = new SolutionDistributionsContext(solutionStorage,
                solutionDistributionOperator,
                this.WizardContext.LogService,
                this.WizardContext.DistributionInfo);

            return new SolutionReferenceManager(solutionStorage,
                solutionDistributionsContext);
        }

        protected virtual ISolutionDistributionOperator CreateSolutionDistributionOperator()
        {
            return new SolutionDistributionOperator();
        }

        protected virtual InProjectReferenceManager GetInProjectReferenceManager(IAdvancedWizardContext wizardContext, IProjectWrapUIComponents projectWrap, IDistribution distribution)
        {
            // Built from the instance properties and MainAssemblyShortName.
            return new InProjectReferenceManager(this.WizardContext, projectWrap, this.Distribution, this.MainAssemblyShortName);
        }

        protected virtual void HandleInProjectReferences(InProjectReferenceManager inprojectReferenceManager, ref IList<string> assemblyReferences)
        {
            inprojectReferenceManager.UpdateReferences(ref assemblyReferences);
        }

        protected virtual void InvalidateAssemblyWrapFactory()
        {
            AssemblyWrapFactory.Instance.Invalidate();
        }

        protected virtual IList<string> GetAssemblyReferences(IProjectWrapUIComponents projectWrap, IDistribution distribution)
        {
            var assemblyReferences = new List<string>();

            foreach (IDistributionItem item in distribution.Items)
            {
                // One load-information string per distribution item, in distribution order.
                assemblyReferences.Add(item.AssemblyWrap.LoadInformation);
            }

            return assemblyReferences;
        }

        protected virtual IDistribution GetDistribution()
        {
            var completeDistribution = this.distributionFactory.CreateDistribution(this.MainAssemblyLoadInfo, this.WizardContext.DistributionInfo);
            // The complete distribution is built first; filtering, when on, wraps it rather than
            // rebuilding it.
            var filteredDistribution = this.FilterDistributionIfNeeded(completeDistribution);
            return filteredDistribution;
        }

        protected virtual IDistribution FilterDistributionIfNeeded(IDistribution completeDistribution)
        {
            if (!this.ShouldFilterDistribution)
            {
                return completeDistribution;
            }

            // Constraints come from the wizard's DistributionInfo.
            var distributionConstraints = new DistributionConstraints(this.WizardContext.DistributionInfo);
            var filteredDistribution = new FilteredDistribution(completeDistribution, distributionConstraints);
            return filteredDistribution;
        }

        protected virtual ApplicationReferenceManager CreateReferenceManager(IProjectWrapUIComponents projectWrap, IList<string> assemblyReferenceKeys)
        {
            // The lambda calls the virtual CheckShouldRemoveReference, so overrides in derived
            // types take effect.
            var referenceManager = new ApplicationReferenceManager(this.WizardContext, projectWrap, assemblyReferenceKeys, (referenceInfo) => this.CheckShouldRemoveReference(referenceInfo));
            referenceManager.ShouldEnsureHintPaths = this.ShouldEnsureHintPaths;
            return referenceManager;
        }

        protected virtual bool GetShouldHandleInProjectReferences(IProjectWrap projectWrap)
        {
            bool isInProjectHandled = false;

            if (this.Arguments.ContainsKey("ShouldHandleInProjectReferences"))
            {
                // The cast throws if the value is not a bool; a missing argument leaves in-project
                // handling off.
                isInProjectHandled = (bool)this.Arguments["ShouldHandleInProjectReferences"].Value;
            }

            return isInProjectHandled;
        }

        protected virtual bool CheckShouldRemoveReference(IReferenceInfo referenceInfo)
        {
            // References allowed for another product are never removed, whatever the distribution
            // or masks say.
            if(this.IsOtherProductAllowedReference(referenceInfo.ReferenceName))
            {
                return false;
            }

            var referenceAssemblyName = referenceInfo.GetAssemblyName();
            var conformsToDistribution = false;

            // When no assembly name can be obtained, only the wizard reference mask decides.
            if (referenceAssemblyName != null)
            {
                conformsToDistribution = this.Distribution.CheckAssemblyConforms(referenceAssemblyName, false);
            }

            var conformsToWizardReferenceMask = this.WizardContext.DistributionInfo.CheckReferenceNameMatchesAssemblyNameMasks(referenceInfo.ReferenceName);

            // conforms to distribution or WizardReferenceMask
            var shouldRemoveReference = conformsToDistribution || conformsToWizardReferenceMask;
            return shouldRemoveReference;
        }

        protected bool IsOtherProductAllowedReference(string referenceName)
        {
            if(string.IsNullOrEmpty(referenceName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.OtherProductAllowedReferenceMask))
            {
                return false;
            }

            // Case-insensitive prefix match; for example, mask "Abc." keeps "abc.Controls" but not
            // "Xyz.Abc.Controls".
            if(referenceName.StartsWith(this.OtherProductAllowedReferenceMask, StringComparison.InvariantCultureIgnoreCase))
            {
                // the reference begins with a mask -> preserve
                return true;
            }

            return false;
        }

        private bool GetShouldAddDistributionToSolution()
        {
            bool isInSolutionHandled = false;

            if (this.Arguments.ContainsKey("ShouldAddDistributionToSolution"))
            {
                isInSolutionHandled = (bool)this.Arguments["ShouldAddDistributionToSolution"].Value;
            }

            return isInSolutionHandled;
        }

        private string GetMainAssemblyLoadInfo()
        {
            string mainAssemblyLoadInfo = null;

            if (this.Arguments.ContainsKey("MainAssemblyLoadInformation"))
            {
                // The cast throws if the value is not a string.
                mainAssemblyLoadInfo = (string)this.Arguments["MainAssemblyLoadInformation"].Value;
            }

            return mainAssemblyLoadInfo;
        }
    }
}
