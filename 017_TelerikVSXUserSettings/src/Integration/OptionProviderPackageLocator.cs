/*
 * Reads the package ids of settings providers from the Visual Studio configuration registry, where
 * each subkey name under the providers key is parsed as a Guid.
 */
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;

namespace Telerik.VSX.UserSettings.Integration
{
    public class OptionProviderPackageLocator
    {
        const string TelerikUserSettingsDialogProvidersPath = @"Telerik\UserSettingsProviders";
        public OptionProviderPackageLocator()
        {
        }

        public IList<Guid> RetrievePackageGuids()
        {
            var guids = new List<Guid>();
            RegistryKey root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration);
            var telerikConfigRegistryKey = root.OpenSubKey(TelerikUserSettingsDialogProvidersPath);

            // A missing providers key yields an empty list rather than an error.
            if (telerikConfigRegistryKey == null)
            {
                return guids;
            }

            foreach (var providerGuid in telerikConfigRegistryKey.GetSubKeyNames())
            {
                // Subkey names must be Guid strings; any other name makes the Guid constructor
                // throw and ends the whole lookup.
                guids.Add(new Guid(providerGuid));
            }

            return guids;
        }
    }
}
