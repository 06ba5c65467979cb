/*
 * Holds a version's display name and version string, both set once in the constructor and
 * read-only afterwards.
 */
using System;


namespace Telerik.VSX.Notifications.Models.Immutable
{
    public class NewerVersionModel
    {
        public NewerVersionModel(string name, string version)
        {
            this.VersionName = name;
            this.Version = version;
        }

        public string VersionName { get; private set; }

        public string Version { get; private set; }
    }
}
