/*
 * Upgrades Visual Studio Toolbox items for a product version when the wizard arguments ask for it.
 * Execute runs only when "UpdateToolBox" is exactly "update". It then wraps the main assembly,
 * asks the derived type for the toolbox assemblies, and derives the tab name, category template
 * and target framework from the main assembly version. Finally it runs the installer that the
 * derived type creates. Failures inside the try block are logged and tracked rather than rethrown.
 */
namespace Telerik.VSX.Actions
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Telerik.VSX.DistributionListing.Serialization;
    using Telerik.VSX.ErrorReporting.Tracking;
    using Telerik.VSX.Internal;
    using Telerik.VSX.Internal.Assembly;
    using Telerik.VSX.Internal.Helpers;
    using Telerik.VSX.Update;
    using Telerik.VSX.WizardEngine;
    using Telerik.VSX.WizardEngine.Actions;
    using Telerik.WizardFramework;
    using System;
    using EnvDTE;
    using Telerik.VSX.ProjectConfiguration;
    

    internal abstract class UpdateToolBoxActionBase : ActionBase
    {
        private const string UpdateToolBoxKey = "UpdateToolBox";
        private const string UpdateOperationValue = "update";

        private const string ToolboxLogTitle = "Toolbox";
        private const string ToolboxLogDetail = "Update Toolbox to version {0}.";

        /// <summary>
        /// Updates toolbox from the assemblies specified in the context. 
        /// </summary>
        public override void Execute(WizardContext wizardContext, IPropertyDataDictionary arguments)
        {
            if (!arguments.ContainsKey(UpdateToolBoxKey))
            {
                return;
            }

            string operation = arguments[UpdateToolBoxKey].Value.ToString();
            // Ordinal, case-sensitive comparison, so a value such as "Update" leaves the Toolbox
            // untouched.
            if (operation != UpdateOperationValue)
            {
                return;
            }

            try
            {
                // A missing key or non-string value throws here, inside the try block, so it ends
                // up logged as a Toolbox failure.
                string mainAssemblyLoadInfo = (string)arguments["MainAssemblyLoadInformation"].Value;

                AssemblyWrap mainAssemblyWrap = new AssemblyWrap(mainAssemblyLoadInfo);
                IList<AssemblyWrap> assemblies = this.GetToolboxAssemblies(mainAssemblyWrap, wizardContext);

                // One version drives the tab name, the category template, the target framework and
                // the installer's version argument.
                Version version = mainAssemblyWrap.AssemblyName.Version;
                string tabName = this.FormatVersionBasedTabName(version);
                // The template keeps a literal "{0}" placeholder for the installer to fill in per
                // category.
                string categoryNameFormat = this.FormatCategoriesTemplate(version);

                Version toolVersion = this.GetTargetFramework(version);

                // The installer is given the folder that holds the main assembly.
                string assemblyFolder = Path.GetDirectoryName(mainAssemblyLoadInfo);
                ToolboxInstaller toolboxInstaller = this.CreateToolboxInstaller(
                    wizardContext.DTE, 
                    tabName, 
                    categoryNameFormat, 
                    toolVersion, 
                    assemblies, 
                    wizardContext.ServiceProvider, 
                    assemblyFolder,
                    version);

                toolboxInstaller.UpgradeToolbox();

                wizardContext.LogService.Success(string.Empty, ToolboxLogTitle, string.Format(ToolboxLogDetail, version.ToString()));
            }
            catch (Exception ex)
            {
                wizardContext.LogService.Error(string.Empty, ToolboxLogTitle, "Failed to update the Toolbox. " + ex.Message);

                var handledErrorTracker = new HandledErrorTracker();
                // Tracked as a handled error, so the wizard continues after a Toolbox failure.
                handledErrorTracker.TrackHandledError(ex, "n/a", "UpdateToolboxError");
            }
        }

        protected virtual string FormatCategoriesTemplate(Version version)
        {
            // For example, header "Abc" and version 2014.1.0.0 give "Abc - {0} 2014 R1".
            return string.Format(this.VersionBasedCategoriesFormatString, this.ToolboxCategoryHeader, "{0}", version.Major, version.Minor);
        }

        protected virtual string FormatVersionBasedTabName(Version version)
        {
            // For example, header "Abc" and version 2014.1.0.0 give "Abc 2014 R1".
            return string.Format(this.VersionBasedTabNameFormatString, this.ToolboxCategoryHeader, version.Major, version.Minor);
        }

        /// <summary>
        /// Helper for derived types: it always applies the distribution constraints and returns the
        /// wrap of each remaining item in order.
        /// </summary>
        protected IList<AssemblyWrap> GetFilteredDistributionToolboxAssemblies(AssemblyWrap mainAssembly, WizardContext wizardContext)
        {
            var distributionFactory = new Telerik.VSX.DistributionListing.DistributionFactory();
            DistributionInfo distributionInfo = ((Telerik.VSX.WizardFramework.IWizardContextUIComponentsBase)wizardContext).DistributionInfo;

            var distribution = distributionFactory.CreateDistribution(mainAssembly.LoadInformation, distributionInfo);
            var distributionConstraints = new Telerik.VSX.DistributionListing.DistributionConstraints(distributionInfo);
            Telerik.VSX.DistributionListing.IDistribution filteredDistribution = new Telerik.VSX.DistributionListing.FilteredDistribution(distribution, distributionConstraints);

            var assemblies = new List<AssemblyWrap>();

            foreach (var item in filteredDistribution.Items)
            {
                assemblies.Add(item.AssemblyWrap);
            }

            return assemblies;
        }

        protected virtual Version GetTargetFramework(Version version)
        {
            // The framework comes from the revision component of the main assembly version.
            Version clrVersion = TargetFrameworkVersionConverter.FromRevision(version.Revision);
            
            if (!CheckIsKnownTargetFramwork(clrVersion))
            {
                // An unrecognised result is replaced by the empty target framework constant
                // instead of being passed to the installer.
                return TargetFrameworkConstants.EmptyTargetFrameworkVersion;
            }

            return clrVersion;
        }

        protected string VersionBasedTabNameFormatString
        {
            get
            {
                return "{0} {1} R{2}";
            }
        }

        protected string VersionBasedCategoriesFormatString
        {
            get
            {
                return "{0} - {1} {2} R{3}";
            }
        }

        protected abstract string ToolboxCategoryHeader { get; }
        protected abstract IList<AssemblyWrap> GetToolboxAssemblies(AssemblyWrap mainAssembly, WizardContext wizardContext);
        protected abstract ToolboxInstaller CreateToolboxInstaller(DTE dte, string tabName, string categoriesFormatString, Version targetFrameworkValue, IList<AssemblyWrap> assemblies, IServiceProvider serviceProvider, string distributionFolder, Version mainAssemblyVersion);


        private static bool CheckIsKnownTargetFramwork(Version targetFramework)
        {
            // Membership test against the TargetFrameworkConstants.KnownFrameworks list.
            return TargetFrameworkConstants.KnownFrameworks.Contains(targetFramework);
        }
    }
}
