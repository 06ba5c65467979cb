/*
 * Describes one setting property. Id, display name, group and default are fixed by the
 * constructor, while sort order, subgroup and editor kind are optional named arguments.
 */
using System;
using Telerik.UserSettings.Information;

namespace Telerik.VSX.UserSettings
{
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public class UserSettingInfoAttribute : Attribute
    {
        public UserSettingInfoAttribute(string id, string name, string group, object defaultValue)
        {
            Id = id;
            Name = name;
            GroupName = group;
            DefaultValue = defaultValue;
        }

        public string GroupName { get; private set; }
        public string Id { get; private set; }
        public string Name { get; private set; }
        public object DefaultValue { get; private set; }
        /// <summary>
        /// When not set, this is 0 and SubGroupName is null.
        /// </summary>
        public int SortOrder { get; set; }
        public string SubGroupName { get; set; }
        public SpecialEditor SpecialEditor { get; set; }
    }
}
