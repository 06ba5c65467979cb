/*
 * Produces one combined settings description: the per-package descriptions from OptionsRetriever
 * are passed to UserSettingsInfoMerger, which folds groups of the same name together.
 */
using Microsoft.VisualStudio.Shell.Interop;
using Telerik.UserSettings;
using Telerik.UserSettings.Information;
using Telerik.VSX.UserSettings.Integration;

namespace Telerik.VSX.UserSettings
{
    public class UserSettingsInfoCollector
    {
        private IVsShell visualStudioShell;

        public UserSettingsInfoCollector(IVsShell visualStudioShell)
        {
            this.visualStudioShell = visualStudioShell;
        }

        public UserSettingsInfo Collect()
        {
            // Each Collect call queries the packages again, with nothing cached.
            var providersServices = new OptionsRetriever(visualStudioShell);
            var settingsList = providersServices.RetrieveOptions();

            var merger = new UserSettingsInfoMerger(settingsList);
            var mergedInfo = merger.Merge();
            return mergedInfo;
        }
    }
}
