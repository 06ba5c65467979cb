/*
 * Wraps a DTE project for the WinForms controls and caches two facts: whether the project type is
 * supported, and where the Style Builder executable of the referenced distribution lives. Each is
 * computed on first read and kept until ResetReferenceDependencies clears its flag. The path
 * lookup takes the project's reference to the main controls assembly and lists distributions
 * through WFDistributionSearcher, removing duplicates. It returns the first install-folder or
 * source-sample distribution of exactly the referenced version whose folder holds
 * VisualStyleBuilder.exe.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.ProjectTypeListing;
using Telerik.VSX.Update;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WinControls.VSX.AssemblyDiscovery;

namespace Telerik.WinControls.VSX.Helpers
{
	internal class ProjectWrap : WindowsProjectWrapBase
	{
        public ProjectWrap(Project dteProject)
            : base(dteProject)
		{
		}

        #region Public Properties

        /// <summary>
        /// Returns whether this project is supported by the AddIn.
        /// </summary>
        public override bool IsSupportedProject
        {
            get
            {
                // Without a DTE project nothing is cached and false is returned, so a later read
                // tries again.
                if (this.isSupportedProjectSet == false &&
                    this.DteProject != null)
                {
                    this.isSupportedProject = this.GetIsSupportedProject();
                    this.isSupportedProjectSet = true;
                }

                return this.isSupportedProject;
            }
        }

		/// <summary>
		/// Returns the Style Builder path for the current Telerik distribution.
		/// </summary>
        public string StyleBuilderPath
		{
            get
            {
                // A null result is cached too, so a missing executable is not searched for again
                // until a reset.
                if (this.styleBuilderPathSet == false)
                {
                    this.styleBuilderPathSet = true;
                    this.styleBuilderPath = this.GetStyleBuilderPath();
                }

                return this.styleBuilderPath;
            }
		}

        public override string TelerikControlsAssemblyName
        {
            get
            {
                return "Telerik.WinControls";
            }
        }

        protected override string MainAssemblyName
        {
            get
            {
                return "Telerik.WinControls";
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Resets the internal storage from the target references.
        /// </summary>
        protected override void ResetReferenceDependencies()
        {
            // Reset the computed values so every time we need them they will be recalculated
            this.styleBuilderPathSet = false;
            this.isSupportedProjectSet = false;
        }

        /// <summary>
        /// Created on first use and replaceable through the setter; GetStyleBuilderPath does all
        /// its directory, combine and existence checks through it.
        /// </summary>
        protected virtual IFileOperator FileOperator
        {
            get
            {
                if (this.fileOperator == null)
                {
                    this.fileOperator = new FileOperator();
                }

                return this.fileOperator;
            }
            set
            {
                this.fileOperator = value;
            }
        }

		#endregion

		#region Private Methods

		private string GetStyleBuilderPath()
		{
            ProjectAssemblyReferenceBase telerikReference = this.GetAssemblyReference(this.TelerikControlsAssemblyName);
            // Its AssemblyName.Version is the exact version a distribution must have to be used.
            var assemblyReference = telerikReference.GetAssemblyReference();
            
            DistributionSearcher distributionSearcher = new WFDistributionSearcher();
          
            // All distributions the searcher finds are listed, then deduplicated by the filter
            // before the scan.
            List<DistributionToken> distributionTokens = distributionSearcher.GetDistributions();

            DistinctAssemblyWrapFilter distinctionFilter = new DistinctAssemblyWrapFilter();
            distinctionFilter.Filter(distributionTokens);

            foreach (DistributionToken distributionToken in distributionTokens)
            {
                // Only install-folder and source-sample distributions are considered; other kinds
                // are skipped.
                if (distributionToken.Kind != DistributionKind.InstallFolder && distributionToken.Kind != DistributionKind.SourceSample)
                {
                    continue;
                }

                if (distributionToken.Version != assemblyReference.AssemblyName.Version)
                {
                    continue;
                }

                // The executable is looked for beside the distribution's main assembly;
                // dir\Bin\X.dll gives dir\Bin\VisualStyleBuilder.exe.
                string directoryPath = this.FileOperator.GetDirectoryName(distributionToken.GetLoadInformation());

                directoryPath = this.FileOperator.CombinePath(directoryPath, "VisualStyleBuilder.exe");

                if (this.FileOperator.CheckExists(directoryPath) == true)
                {
                    return directoryPath;
                }
            }

            // No matching distribution holds the executable, which leaves WinCommandStateResolver
            // keeping Launch Style Builder hidden.
            return null;
        }

        /// <summary>
        /// Determines whether this project is a supported Windows Forms project.
        /// </summary>
        private bool GetIsSupportedProject()
        {
            // Project-type detection is delegated to a retriever built around this wrapper.
            WinFormsProjectTypeRetriever retriever = new WinFormsProjectTypeRetriever(this);

            bool isSupported = retriever.IsSupported();

            return isSupported;
        }
		#endregion

        #region Private members

        private string styleBuilderPath;
        
        private bool isSupportedProject;

        /// <summary>
        /// Each flag says whether its field holds a computed value; false makes the next read
        /// recompute it.
        /// </summary>
        private bool styleBuilderPathSet = false;
        private bool isSupportedProjectSet = false;
        private IFileOperator fileOperator;

        #endregion
    }
}
