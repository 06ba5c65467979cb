/*
 * Fills in the shared package base for the WinForms converter. The properties give the base the
 * settings type, the command id enum, the command set GUID and the product's names. The factory
 * methods give it the converter's own command state controller and command executor, plus a
 * project searcher over the current solution and the WinForms suite's lookups of installed
 * versions and distributions. The base then wires these together, so the converter adds no
 * registration code of its own.
 */
using System;
using System.Runtime.InteropServices;
using Telerik.VSX.CommandStateResolving;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.VSPackage;
using Telerik.WinControls.VSX;
using Telerik.WinControls.VSX.AssemblyDiscovery;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.NewerVersionManagement;
using Telerik.WinControls.VSX.ProjectConfigurators;
using Telerik.WinControls.VSX.UserSettings;

namespace Telerik.WinControls.Converter.VSPackage
{
    /// <summary>
    /// The package of the WinForms converter: its one command opens the converter wizard. Its
    /// settings are the converter's fixed ones, so it checks for no updates; it tracks no product
    /// usage, which the WinForms package does.
    /// </summary>
    [Guid(GuidList.PackageGuidString)]
    public sealed class WinFormsConverterPackage : PackageBase
    {
        protected override Type UserSettingsType
        {
            get { return typeof(ConverterUserSettings); }
        }

        /// <summary>
        /// Pairs with MainCmdSet: each command is identified by this GUID plus one value of this
        /// enum, and ConvertControls is its one member.
        /// </summary>
        protected override Type CommandsType
        {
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

        protected override bool IsSolutionDistributionSupported
        {
            get { return false; }
        }

        protected override bool ShouldTrackProductAndComponentUsed
        {
            get { return false; }
        }

        protected override Telerik.VSX.ProjectManagement.StreamlinedProjectConfiguration CreateStreamlinedProjectConfiguration()
        {
            return new StreamlinedProjectConfiguration(this);
        }

        protected override CommandStateControllerBase CreateCommandStateController()
        {
            // The command's state comes from whether a solution is open, not from a selected
            // project.
            return new ConverterCommandStateController();
        }

        protected override ICommandExecutor CreateCommandExecutor()
        {
            // The package itself serves as the IServiceProvider that the executor passes on to
            // each wizard it opens.
            return new ConverterCommandExecutor(this);
        }

        protected override Telerik.VSX.ProjectListing.ProjectSearcher GetProjectSearcher()
        {
            // A new searcher is built on the solution that is current at each call, not on the one
            // open when the package loaded.
            return new ProjectSearcher(this.Dte.Solution);
        }

        protected override LocalLatestVersionRetriever CreateLocalLatestVersionRetriever()
        {
            // The version lookup and the distribution searcher below are the WinForms suite's own,
            // reused unchanged for the converter.
            return new WFLocalLatestVersionRetriever();
        }

        protected override DistributionSearcher CreateDistributionSearcher()
        {
            return new WFDistributionSearcher();
        }
    }
}
