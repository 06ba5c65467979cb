/*
 * Holds the editors of one dialog category: editors without a subgroup go in Editors, and the rest
 * go in GroupedEditors, keyed by subgroup name.
 */
using System.Collections.Generic;

using Telerik.VSX.UserSettings.Editors;

namespace Telerik.VSX.UserSettings.Models
{
    public class UserSettingsCategoryModel
    {
        public UserSettingsCategoryModel(string name)
        {
            this.Name = name;
            this.Editors = new List<IEditor>();
            this.GroupedEditors = new Dictionary<string, List<IEditor>>();
        }

        public string Name { get; private set; }

        public Dictionary<string, List<IEditor>> GroupedEditors { get; private set; }

        public List<IEditor> Editors { get; private set; }
    }
}
