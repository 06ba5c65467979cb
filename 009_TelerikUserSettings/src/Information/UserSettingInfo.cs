using System;

namespace Telerik.UserSettings.Information
{
    /// <summary>
    /// Enumeration holding different special editors needed for a particular <see cref="UserSettingInfo"/>
    /// </summary>
    public enum SpecialEditor
    {
        /// <summary>
        /// Zero is the default, so a setting that does not set SpecialEditor uses no special
        /// editor.
        /// </summary>
        None = 0,
        FolderSelector = 1
    }

    /// <summary>
    /// Describes a property that the user can change inside his settings window.
    /// </summary>
    public class UserSettingInfo : IComparable<UserSettingInfo>
    {
        /// <summary>
        /// Can be used for the name of the property which will be changed after users changes it.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The human readable name of the setting.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The sorting order inside the category.
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// The help information hint that will appear next to the setting.
        /// </summary>
        public string HelpInformation { get; set; }

        /// <summary>
        /// This refers to the <see cref="UserSettingsGroupInfo"/> which will contain that setting.
        /// </summary>
        public string SubGroup { get; set; }

        /// <summary>
        /// The default value of the setting if there is no user's setting provided.
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Enables special edition controls for a particular setting.
        /// </summary>
        public SpecialEditor SpecialEditor { get; set; }

        /// <summary>
        /// Compares two <see cref="UserSettingInfo"/> by Sort Order.
        /// A 0 is returned if both settings have the same Sort Order.
        /// </summary>
        /// <param name="other">The user setting to compare to.</param>
        public int CompareTo(UserSettingInfo other)
        {
            // Reads other.SortOrder directly, so comparing against null throws instead of sorting
            // nulls first.
            if (other.SortOrder == this.SortOrder)
            {
                return 0;
            }
            else if (other.SortOrder > this.SortOrder)
            {
                // The signs are reversed from the usual ascending order: a higher SortOrder sorts
                // first, e.g. values 1, 5, 3 sort as 5, 3, 1.
                return 1;
            }

            return -1;
        }
    }
}
