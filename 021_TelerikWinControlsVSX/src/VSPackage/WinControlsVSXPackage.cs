/*
 * Fills in the WinForms specifics that PackageBase asks for through its overridable members. Some
 * are fixed values: the settings type, the command id enum, the command set, product names and the
 * main assembly. The rest are factory methods that build the WinForms command state controller,
 * command executor, project searcher, latest-version retriever and distribution searcher. The Guid
 * attribute gives the package its identity in Visual Studio.
 */
using System;
using System.Runtime.InteropServices;
using Telerik.VSX.CommandStateResolving;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.VSPackage;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.CommandStateResolving;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.NewerVersionManagement;
using Telerik.WinControls.VSX.ProjectConfigurators;

namespace Telerik.WinControls.VSX.VSPackage
{
    /// <summary>
    /// The package Visual Studio loads for the WinForms suite. Everything it does comes from
    /// PackageBase; this class supplies the WinForms parts: settings, commands, product names and
    /// the WinForms searchers, configurators and retrievers.
    /// </summary>
    [Guid(GuidList.PackageGuidString)]
    public sealed class WinControlsVSXPackage : PackageBase
    {
        protected override Type UserSettingsType
        {
            get { return typeof(UserSettings.UserSettings); }
        }

        protected override Type CommandsType
        {
            // The enum that WinCommandExecutor casts incoming command ids to.
            get { return typeof(CommandIds); }
        }

        protected override Guid MainCmdSet
        {
            get { return GuidList.CommandSet; }
        }

        protected override string ProductCode
        {
            get { return Telerik.VSX.GlobalConstants.RadControlsForWinFormsProductCode; }
        }

        protected override string MainAssemblyName
        {
            get { return ConfigurationConstants.WinControlsAssemblyName; }
        }

        protected override string ProductName
        {
            get { return GlobalConstants.RadControlsForWinFormsProductName; }
        }

        protected override string SolutionDirectory
        {
            get { return GlobalConstants.SolutionDistributionProductDirectoryName; }
        }

        /// <summary>
        /// True, so solution distributions are supported for this suite; SolutionDirectory gives
        /// their directory name.
        /// </summary>
        protected override bool IsSolutionDistributionSupported
        {
            get { return true; }
        }

        /// <summary>
        /// True, so the base package tracks which product and components are used.
        /// </summary>
        protected override bool ShouldTrackProductAndComponentUsed
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the WinForms configuration, which derives from the VSX base type named in the
        /// return type.
        /// </summary>
        protected override Telerik.VSX.ProjectManagement.StreamlinedProjectConfiguration CreateStreamlinedProjectConfiguration()
        {
            return new StreamlinedProjectConfiguration(this);
        }

        protected override CommandStateControllerBase CreateCommandStateController()
        {
            return new WinCommandStateController();
        }

        protected override ICommandExecutor CreateCommandExecutor()
        {
            // The executor gets its own StreamlinedProjectConfiguration, separate from the one
            // CreateStreamlinedProjectConfiguration returns; the package passes itself as the
            // IServiceProvider.
            return new WinCommandExecutor(this, new StreamlinedProjectConfiguration(this));
        }

        protected override Telerik.VSX.ProjectListing.ProjectSearcher GetProjectSearcher()
        {
            // Built on the solution open in Dte at the moment of the call, so the searcher sees
            // that solution's projects.
            return new ProjectSearcher(this.Dte.Solution);
        }

        protected override LocalLatestVersionRetriever CreateLocalLatestVersionRetriever()
        {
            return new WFLocalLatestVersionRetriever();
        }

        protected override DistributionSearcher CreateDistributionSearcher()
        {
            return new WFDistributionSearcher();
        }
    }
}
