/*
 * A class-level registration attribute. On register it creates an empty key named by the
 * component's GUID under a fixed providers path, and the key's presence is the registration.
 * Unregister removes that same key. Both methods build the key name through RegKeyName, so they
 * always match.
 */
using System;
using System.Globalization;

using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;

namespace Telerik.VSX.UserSettings.Integration
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class OptionsProviderRegistration : RegistrationAttribute
    {
        private const string TelerikUserSettingsDialogProvidersPath = @"Telerik\UserSettingsProviders";

        public override void Register(RegistrationContext context)
        {
            // The key is only needed to exist, so it is closed right away. If CreateKey throws,
            // regKey stays null and nothing is closed.
            RegistrationAttribute.Key regKey = null;
            try
            {
                regKey = context.CreateKey(this.RegKeyName(context));
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(this.RegKeyName(context));
        }

        private string RegKeyName(RegistrationContext context)
        {
            // Format "B" writes the GUID in braces with hyphens, for example
            // {00000000-0000-0000-0000-000000000000}. The invariant culture keeps the name the
            // same on every locale.
            return string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", TelerikUserSettingsDialogProvidersPath, context.ComponentType.GUID.ToString("B"));
        }
    }
}
