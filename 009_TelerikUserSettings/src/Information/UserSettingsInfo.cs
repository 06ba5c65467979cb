using System.Collections.Generic;

namespace Telerik.UserSettings.Information
{
    /// <summary>
    /// Groups all <see cref="UserSettingsGroupInfo"/> and serves as a definition of the user settings window.
    /// </summary>
    public class UserSettingsInfo
    {
        public UserSettingsInfo()
        {
            // An empty list here means a window definition with no groups rather than a null
            // reference.
            this.UserSettingsGroups = new List<UserSettingsGroupInfo>();
        }

        /// <summary>
        /// A collection of <see cref="UserSettingsGroupInfo"/> objects.
        /// </summary>
        public List<UserSettingsGroupInfo> UserSettingsGroups { get; set; }
    }
}
