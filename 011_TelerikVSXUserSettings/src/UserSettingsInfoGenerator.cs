/*
 * Builds a description of a settings type. It walks the type's public properties and turns each
 * property that carries UserSettingInfoAttribute, or a subclass of it, into an entry under that
 * attribute's group. GetUserSettingsInfoXml runs the same walk and serializes the result to text
 * with the library serializer. A group is created the first time its name appears.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

using Telerik.UserSettings;
using Telerik.UserSettings.Information;

namespace Telerik.VSX.UserSettings
{
    public static class UserSettingsInfoGenerator
    {
        public static string GetUserSettingsInfoXml(Type type)
        {
            UserSettingsInfo settings = GetSettingsInfo(type);

            StringBuilder result = new StringBuilder();
            // The writer appends into the StringBuilder, so its text is still there after the
            // writer is disposed.
            using (StringWriter stringWriter = new StringWriter(result))
            {
                UserSettingsSerializer<UserSettingsInfo>.Serialize(settings, stringWriter);
            }

            return result.ToString();
        }

        public static UserSettingsInfo GetSettingsInfo(Type type)
        {
            UserSettingsInfo settings = new UserSettingsInfo();

            // GetProperties gives no guaranteed order, so the order of groups and entries can
            // vary. The SortOrder value is copied along with each entry.
            foreach (PropertyInfo property in type.GetProperties())
            {
                UserSettingInfoAttribute attribute = GetUserSettingInfoAttribute(property);

                if (attribute == null)
                {
                    continue;
                }

                UserSettingsGroupInfo group = GetGroup(settings, attribute.GroupName);

                group.UserSettings.Add(new UserSettingInfo
                {
                    Id = attribute.Id,
                    DefaultValue = attribute.DefaultValue,
                    Name = attribute.Name,
                    SortOrder = attribute.SortOrder,
                    SubGroup = attribute.SubGroupName,
                    SpecialEditor = attribute.SpecialEditor
                });
            }

            return settings;
        }

        private static UserSettingInfoAttribute GetUserSettingInfoAttribute(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(UserSettingInfoAttribute), false);

            if (attributes.Length == 0)
            {
                return null;
            }

            // AllowMultiple is false, so there is at most one match and the first is taken.
            return (UserSettingInfoAttribute)attributes[0];
        }

        private static UserSettingsGroupInfo GetGroup(UserSettingsInfo settings, string groupName)
        {
            // Names match ignoring case, so "General" and "general" share one group, which keeps
            // the spelling seen first.
            if (!settings.UserSettingsGroups.Exists(g => string.Equals(g.Name, groupName, StringComparison.InvariantCultureIgnoreCase)))
            {
                UserSettingsGroupInfo newGroup = new UserSettingsGroupInfo { Name = groupName };
                settings.UserSettingsGroups.Add(newGroup);
                return newGroup;
            }

            return settings.UserSettingsGroups.Find(g => string.Equals(g.Name, groupName, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
