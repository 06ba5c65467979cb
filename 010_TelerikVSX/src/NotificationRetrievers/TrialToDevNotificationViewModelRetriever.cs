/*
 * Decides whether to offer moving the solution's trial projects to a non-trial distribution of the
 * product. GetViewModel returns a real notification only when three conditions hold: the user's
 * trial-to-developer setting is on, the per-solution check for this product has expired, and an
 * enabled project with a trial main assembly has a non-trial distribution among those kept by
 * TrialToDevFilterer. Otherwise it returns a dummy model. Interacting with the notification
 * records the solution check, using the same call and key shape as the newer-local-version
 * retriever.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Helpers.AutoUpdateSettingsManagement;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Notifications.Serialization.SolutionUpdateManagement;
using Telerik.VSX.Notifications.ViewModels;
using Telerik.VSX.Notifications.ViewModels.Immutable;
using Telerik.VSX.UserSettings;

namespace Telerik.VSX.NotificationRetrievers
{
    public class TrialToDevNotificationViewModelRetriever
    {
        private readonly IList<DistributionToken> availableDistributions;
        private readonly IList<IProjectWrapUIComponents> enabledProjects;
        private readonly string solutionFullPath;
        private readonly string productCode;
        private readonly string productName;
        private readonly Action startUpgradeWizardAction;
        private readonly SolutionUpdateSettings settings;
        private readonly CommonUserSettings userSettings;

        public TrialToDevNotificationViewModelRetriever(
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

        public TrialToDevNotificationViewModelRetriever(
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
            // The project scan runs only after the setting and the expiry check pass, and it stops
            // at the first qualifying project.
            if (userSettings.TrialToDevNotificationsEnabled
                && settings.IsSolutionCheckExpired(solutionFullPath, productCode)
                && enabledProjects.Any(p => CheckTrialToDevUpgradePossible(p)))
            {
                var trialToDevViewModel = new TrialToDevNotificationViewModel(productCode, productName, startUpgradeWizardAction);
                // The start action itself comes from the caller; this handler only records that
                // the solution was checked.
                trialToDevViewModel.InteractionOccurred += () =>
                {
                    settings.SaveSolutionCheck(solutionFullPath, productCode);
                };

                return trialToDevViewModel;
            }

            return new DummyNotificationViewModel();
        }

        private bool CheckTrialToDevUpgradePossible(IProjectWrapUIComponents project)
        {
            // Without a main assembly reference there is nothing to upgrade.
            var mainReference = project.GetMainAssemblyReference();
            if (mainReference == null)
            {
                return false;
            }

            var assembly = mainReference.GetAssemblyReference();
            if (assembly.Trial)
            {
                // The filter is seeded with the trial assembly's version, so the candidates depend
                // on that version.
                var filterer = new TrialToDevFilterer(assembly.AssemblyName.Version);
                var availableLocations = filterer.GetFilteredItems(availableDistributions);
                // Returns true at the first non-trial candidate. An empty result gives false,
                // unlike the trial notification's All-based test, where an empty result counts as
                // true.
                foreach (var distributionToken in availableLocations)
                {
                    if (distributionToken.Configuration != DistributionConfiguration.Trial)
                    {
                        return true;
                    }
                }

                return false;
            }

            // Non-trial assemblies never qualify.
            return false;
        }
    }
}
