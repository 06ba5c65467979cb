/*
 * Configures the shared toolbox-update action for the WinForms controls, with a separate path for
 * main assemblies whose version Revision is above 100. For those versions, tab names and category
 * templates are built from the major and minor parts alone. The target framework is fixed to .NET
 * 2.0, and the WFToolboxInstaller it creates hides the Style Builder link. Every other version
 * defers to the base class. Toolbox assemblies come from the base filtered-distribution lookup.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using Telerik.VSX.Actions;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Update;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Update;

namespace Telerik.WinControls.VSX.Actions
{
    /// <summary>
    /// Installs the WinForms controls toolbox tab.
    /// </summary>
    internal class UpdateToolBoxAction : UpdateToolBoxActionBase
    {
        #region Abstract overrides

        protected override string ToolboxCategoryHeader
        {
            get { return "Telerik UI for WinForms"; }
        }

        protected override string FormatVersionBasedTabName(Version version)
        {
            if (IsOldVersionedDistribution(version))
            {
                return string.Format(this.VersionBasedTabNameFormatString, version.Major, version.Minor);
            }
            else
                return base.FormatVersionBasedTabName(version);
        }

        protected override string FormatCategoriesTemplate(Version version)
        {
            if (IsOldVersionedDistribution(version))
            {
                // The literal "{0}" is fed back into the first slot so the result remains a
                // template with a {0} placeholder for later formatting.
                return string.Format(this.VersionBasedCategoriesFormatString, "{0}", version.Major, version.Minor);
            }
            else
                return base.FormatCategoriesTemplate(version);
        }

        protected override IList<AssemblyWrap> GetToolboxAssemblies(AssemblyWrap mainAssembly, WizardContext wizardContext)
        {
            return this.GetFilteredDistributionToolboxAssemblies(mainAssembly, wizardContext);
        }

        protected override ToolboxInstaller CreateToolboxInstaller(DTE dte, string tabName, string categoriesFormatString, Version targetFramework, IList<AssemblyWrap> assemblies, System.IServiceProvider serviceProvider, string distributionFolder, Version mainAssemblyVersion)
        {
            // The Style Builder link is shown only when the version's Revision is 100 or less.
            bool showLinkToStyleBuilder = !this.IsOldVersionedDistribution(mainAssemblyVersion);

            return new WFToolboxInstaller(
                dte,
                tabName,
                categoriesFormatString,
                targetFramework,
                assemblies,
                serviceProvider,
                distributionFolder,
                showLinkToStyleBuilder);
        }

        protected override Version GetTargetFramework(Version version)
        {
            if (this.IsOldVersionedDistribution(version))
            {
                return Telerik.VSX.Internal.TargetFrameworkConstants.Net20Version;
            }
            else
                return base.GetTargetFramework(version);
        }

        private bool IsOldVersionedDistribution(Version version)
        {
            return version.Revision > 100;
        }

        #endregion
    }
}
