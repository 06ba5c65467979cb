using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telerik.UserSettings.Information
{
    /// <summary>
    /// Groups a collection of settings under a category with a given name.
    /// </summary>
    public class UserSettingsGroupInfo
    {
        /// <summary>
        /// Starting with an empty list lets callers add settings without a null check; a group with
        /// none still serializes.
        /// </summary>
        public UserSettingsGroupInfo()
        {
            this.UserSettings = new List<UserSettingInfo>();
        }

        /// <summary>
        /// The name of the group that will be shown in the tree view control.
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// A collection of settings that the user can change in the settings window.
        /// </summary>
        public List<UserSettingInfo> UserSettings { get; set; }
    }
}
