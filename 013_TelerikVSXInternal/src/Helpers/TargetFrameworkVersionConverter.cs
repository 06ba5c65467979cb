using System;

namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Turns the encodings of a target framework into its version.
    /// </summary>
    public static class TargetFrameworkVersionConverter
    {
        /// <summary>
        /// The product's assemblies carry their target framework in the revision number, digit by
        /// digit: 20 is 2.0, 35 is 3.5, 40 is 4.0, 462 is 4.6.2. Any other value gives the empty
        /// version.
        /// </summary>
        public static Version FromRevision(int revision)
        {
            return TargetFrameworkVersionConverter.FromRevision(revision.ToString());
        }

        public static Version FromRevision(string revision)
        {
            if (string.IsNullOrEmpty(revision) || revision.Length < 2 || revision.Length > 3)
            {
                return TargetFrameworkConstants.EmptyTargetFrameworkVersion;
            }

            foreach (var digit in revision)
            {
                if (!char.IsDigit(digit))
                {
                    return TargetFrameworkConstants.EmptyTargetFrameworkVersion;
                }
            }

            var major = revision[0] - '0';
            var minor = revision[1] - '0';
            return revision.Length == 2 ? new Version(major, minor) : new Version(major, minor, revision[2] - '0');
        }

        /// <summary>
        /// The TargetFramework property of a DTE project packs the version as
        /// major &lt;&lt; 16 | build &lt;&lt; 8 | minor: 0x30005 is 3.5, 0x40206 is 4.6.2. Zero
        /// gives the empty version.
        /// </summary>
        public static Version FromDteTargetFramework(uint targetFramework)
        {
            if (targetFramework == 0)
            {
                return TargetFrameworkConstants.EmptyTargetFrameworkVersion;
            }

            var major = (int)(targetFramework >> 16);
            var build = (int)((targetFramework >> 8) & 0xFF);
            var minor = (int)(targetFramework & 0xFF);
            return build == 0 ? new Version(major, minor) : new Version(major, minor, build);
        }
    }
}
