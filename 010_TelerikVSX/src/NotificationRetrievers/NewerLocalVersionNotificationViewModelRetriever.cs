/*
 * Decides whether to offer upgrading the solution's projects to a newer locally installed
 * distribution of a product. GetViewModel returns a real notification only when the user's setting
 * allows it, the per-solution check for this product has expired and at least one enabled project
 * can upgrade; otherwise it returns a dummy model. Acting on the notification records the solution
 * check. Each project's main assembly version is compared with the first distribution kept by a
 * filter, and the filter chosen depends on whether the assembly is a trial build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Helpers.AutoUpdateSettingsManagement;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.UserSettings;

namespace Telerik.VSX.NotificationRetrievers
{
    public class NewerLocalVersionNotificationViewModelRetriever
    {
        private readonly IList<DistributionToken> availableDistributions;
        private readonly IList<IProjectWrapUIComponents> enabledProjects;
        private readonly string solutionFullPath;
        private readonly string productCode;
        private readonly string productName;
        private readonly Action startUpgradeWizardAction;
        private readonly SolutionUpdateSettings settings;
        private readonly CommonUserSettings userSettings;

        public NewerLocalVersionNotificationViewModelRetriever(
            IList<DistributionToken> availableDistributions,
            IList<IProjectWrapUIComponents> enabledProjects,
            string solutionFullPath,
            string productCode,
            string productName,
            Action startUpgradeWizardAction)
            : this(
                availableDistributions,
                enabledProjects,
                solutionFullPath,
                productCode,
                productName,
                startUpgradeWizardAction,
                new SolutionUpdateSettings(UpdateCheckSettings.Instance),
                new CommonUserSettings())
        {
        }

        public NewerLocalVersionNotificationViewModelRetriever(
            IList<DistributionToken> availableDistributions,
            IList<IProjectWrapUIComponents> enabledProjects,
            string solutionFullPath,
            string productCode,
            string productName,
            Action startUpgradeWizardAction,
            SolutionUpdateSettings settings,
            CommonUserSettings userSettings)
        {
            this.availableDistributions = availableDistributions;
            this.enabledProjects = enabledProjects;
            this.solutionFullPath = solutionFullPath;
            this.productCode = productCode;
            this.productName = productName;
            this.startUpgradeWizardAction = startUpgradeWizardAction;
            this.settings = settings;
            this.userSettings = userSettings;
        }

        public INotificationViewModel GetViewModel()
        {
            // The conditions short-circuit in order, so projects are inspected only when the
            // setting is on and the check has expired, and Any stops at the first project that can
            // upgrade.
            if (userSettings.ProjectUpgradeNotificationsEnabled
                && settings.IsSolutionCheckExpired(solutionFullPath, productCode)
                && enabledProjects.Any(p => CheckLocalUpgradePossible(p)))
            {
                var newerLocalVersionViewModel = new NewerLocalVersionNotificationViewModel(productCode, productName, startUpgradeWizardAction);
                newerLocalVersionViewModel.InteractionOccurred += () =>
                {
                    settings.SaveSolutionCheck(solutionFullPath, productCode);
                };

                return newerLocalVersionViewModel;
            }

            return new DummyNotificationViewModel();
        }

        private bool CheckLocalUpgradePossible(IProjectWrapUIComponents project)
        {
            // A project without a main assembly reference cannot be compared, so it does not count
            // as upgradable.
            var mainReference = project.GetMainAssemblyReference();
            if (mainReference == null)
            {
                return false;
            }

            var assembly = mainReference.GetAssemblyReference();

            CompositeFilter<DistributionToken> filter;
            // Trial assemblies are compared against the update checker's selection, and all other
            // assemblies against the latest developer distributions.
            if (assembly.Trial)
            {
                filter = new UpdateCheckerAssemblyFilter();
            }
            else
            {
                filter = new LatestDevDistributionFilterer();
            }

            var availableLocations = filter.GetFilteredItems(availableDistributions);
            if (availableLocations.Count == 0)
            {
                return false;
            }

            // The first filtered item is taken as the latest, so the filter's ordering decides
            // which version is compared.
            var latestLocation = availableLocations[0];
            return IsClientVersionOutdated(latestLocation.Version, assembly.AssemblyName.Version);
        }

        /// <summary>
        /// Compares only major, minor and build. For example, latest 2020.1.218.45 against client
        /// 2020.1.218.40 gives false, while 2020.1.219.0 against 2020.1.218.99 gives true. Both
        /// versions need at least three parts, because a missing build is -1 and the Version
        /// constructor rejects it.
        /// </summary>
        private bool IsClientVersionOutdated(Version latestVersion, Version clientVersion)
        {
            var clientVersionWithoutRevision = new Version(clientVersion.Major, clientVersion.Minor, clientVersion.Build);
            var latestVersionWithoutRevision = new Version(latestVersion.Major, latestVersion.Minor, latestVersion.Build);
            return latestVersionWithoutRevision > clientVersionWithoutRevision;
        }
    }
}
