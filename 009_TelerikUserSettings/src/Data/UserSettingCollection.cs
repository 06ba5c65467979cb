using System.Collections.Generic;

namespace Telerik.UserSettings.Data
{
    /// <summary>
    /// Represents a collection of <see cref="UserSetting"/> objects.
    /// </summary>
    public class UserSettingCollection
    {
        public UserSettingCollection()
        {
            // The list starts empty so a missing or unreadable settings file still yields a
            // usable, empty collection.
            this.UserSettings = new List<UserSetting>();
        }

        /// <summary>
        /// A list of <see cref="UserSetting"/>.
        /// </summary>
        public List<UserSetting> UserSettings { get; set; }
    }
}
