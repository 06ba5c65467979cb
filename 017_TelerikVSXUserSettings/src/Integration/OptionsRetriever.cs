/*
 * Builds one settings description per provider package. Each package is located, its public
 * ProvideOptions method is called by reflection, and the returned string is deserialized into a
 * UserSettingsInfo. After all packages are read, every setting with id ShouldCheckSubscription is
 * removed from every group, so it never reaches the dialog.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Microsoft.VisualStudio.Shell.Interop;
using Telerik.UserSettings;
using Telerik.UserSettings.Information;

namespace Telerik.VSX.UserSettings.Integration
{
    public class OptionsRetriever
    {
        const string ProvideOptionsMethodName = "ProvideOptions";
        IVsShell visualStudioShell;

        public OptionsRetriever(IVsShell visualStudioShell)
        {
            this.visualStudioShell = visualStudioShell;
        }

        public List<UserSettingsInfo> RetrieveOptions()
        {
            // A new PackageRetriever per call reads the registry again, so providers registered
            // since the last call are picked up.
            var packageRetriever = new PackageRetriever(visualStudioShell);
            var packages = packageRetriever.GetPackages();
            return this.GetOptions(packages);
        }

        private List<UserSettingsInfo> GetOptions(IList<IVsPackage> packages)
        {
            var userSettingsInfoList = new List<UserSettingsInfo>();
            foreach (var package in packages)
            {
                var userSettingsInfo = this.GetOptions(package);
                userSettingsInfoList.Add(userSettingsInfo);
            }

            this.RemoveShouldCheckSubscriptionOption(userSettingsInfoList);

            return userSettingsInfoList;
        }

        private UserSettingsInfo GetOptions(IVsPackage package)
        {
            // The method is looked up by name on the package's runtime type; a package without it
            // gives a null method, and the Invoke call then throws.
            var providerMethod = package.GetType().GetMethod(OptionsRetriever.ProvideOptionsMethodName);
            string serializedSettings = (string)providerMethod.Invoke(package, null);

            using(StringReader stringReader = new StringReader(serializedSettings))
            {
                return UserSettingsSerializer<UserSettingsInfo>.Deserialize(stringReader);
            }
        }
        
        private void RemoveShouldCheckSubscriptionOption(List<UserSettingsInfo> list)
        {
            foreach (var item in list)
            {
                // Filter out the subscription settings as per request. 
                foreach (var settingGroup in item.UserSettingsGroups)
                {
                    // RemoveAll edits the group lists in place, so the deserialized objects
                    // themselves lose the setting.
                    settingGroup.UserSettings.RemoveAll(setting => setting.Id == "ShouldCheckSubscription");
                }
            }
        }
    }
}
