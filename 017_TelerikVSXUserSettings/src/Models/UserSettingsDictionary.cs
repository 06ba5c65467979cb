/*
 * Maps setting ids to values; the collection constructor copies every persisted setting, and Add
 * throws if two settings share an id.
 */
using System.Collections.Generic;

using Telerik.UserSettings.Data;
using System.Xml.Serialization;

namespace Telerik.VSX.UserSettings.Models
{
    public class UserSettingsDictionary : Dictionary<string, object>
    {
        public UserSettingsDictionary()
        {
        }

        public UserSettingsDictionary(UserSettingCollection settings)
        {
            foreach (var setting in settings.UserSettings)
            {
                this.Add(setting.Id, setting.Value);
            }
        }
    }
}
