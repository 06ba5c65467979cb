/*
 * Decides whether an assembly build fits a project's target framework. The assembly's framework is
 * the one TargetFrameworkVersionConverter derives from its version's Revision.
 */
using System;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Helpers;

namespace Telerik.VSX.Helpers
{
    internal class TargetFrameworkChecker
    {
        public static bool CheckAssemblyMatchesFramework(Version version, Version targetFramework)
        {
            // Accepts an exact framework match. It also accepts an assembly mapped to Net45Version
            // whenever the target is newer than Net45Version.
            return TargetFrameworkVersionConverter.FromRevision(version.Revision) == targetFramework 
                 || IsTargetFrameworkNet45OrLaterAndVersionNet45(version, targetFramework);
        }

        /// <summary>
        /// In case target framework is > .NET 4.5 the assemblies are actually compiled targeting .NET 4.5
        /// </summary>
        private static bool IsTargetFrameworkNet45OrLaterAndVersionNet45(Version version, Version targetFramework)
        {
            return targetFramework > TargetFrameworkConstants.Net45Version
                && TargetFrameworkVersionConverter.FromRevision(version.Revision) == TargetFrameworkConstants.Net45Version;
        }
    }
}
