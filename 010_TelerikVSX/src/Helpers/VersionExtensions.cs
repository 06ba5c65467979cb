using System;

namespace Telerik.VSX.Helpers
{
    public static class VersionExtensions
    {
        public static Version GetVersionWithoutRevision(this Version version)
        {
            var result = new Version(version.Major, version.Minor, version.Build);
            return result;
        }
    }
}
