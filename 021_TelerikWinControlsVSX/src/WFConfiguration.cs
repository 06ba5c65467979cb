/*
 * WinForms configuration whose user-settings factory returns this extension's own UserSettings
 * type.
 */
using Telerik.VSX;
using Telerik.VSX.UserSettings;

namespace Telerik.WinControls.VSX.Configuration
{
    class WFConfiguration : ConfigurationBase
    {
        protected override GeneralUserSettings CreateUserSettings()
        {
            return new UserSettings.UserSettings();
        }
    }
}
