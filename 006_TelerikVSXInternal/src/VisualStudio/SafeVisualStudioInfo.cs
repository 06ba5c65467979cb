/*
 * Wraps an IVisualStudioInfo so that every member returns a fallback instead of throwing:
 * "UnableToObtain" for strings, false for IsInDebug and an empty list for InstalledPackages. The
 * same fallbacks apply when the wrapped object is null, which is what happens when the default
 * constructor's VisualStudioInfo creation throws.
 */
using System.Collections.Generic;

namespace Telerik.VSX.Internal.VisualStudio
{
    public class SafeVisualStudioInfo : IVisualStudioInfo
    {
        private const string UnableToObtainString = "UnableToObtain";
        private readonly IVisualStudioInfo visualStudio;

        public SafeVisualStudioInfo()
        {
            // Any exception from creating VisualStudioInfo is swallowed, which leaves visualStudio
            // null.
            try
            {
                this.visualStudio = new VisualStudioInfo();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null argument is accepted, and every member then returns its fallback value.
        /// </summary>
        public SafeVisualStudioInfo(IVisualStudioInfo visualStudio)
        {
            this.visualStudio = visualStudio;
        }

        public string Version
        {
            get
            {
                try
                {
                    return this.visualStudio != null ? this.visualStudio.Version : UnableToObtainString;
                }
                catch
                {
                    return UnableToObtainString;
                }
            }
        }

        public string Edition
        {
            get
            {
                try
                {
                    return this.visualStudio != null ? this.visualStudio.Edition : UnableToObtainString;
                }
                catch
                {
                    return UnableToObtainString;
                }
            }
        }

        public bool IsInDebug
        {
            get
            {
                try
                {
                    return this.visualStudio != null ? this.visualStudio.IsInDebug : false;
                }
                catch
                {
                    return false;
                }
            }
        }

        public IEnumerable<string> InstalledPackages
        {
            get
            {
                try
                {
                    // Only exceptions thrown while the getter runs are caught. Enumerating the
                    // returned sequence happens after the try block, outside its protection.
                    return this.visualStudio != null ? this.visualStudio.InstalledPackages : new List<string>();
                }
                catch
                {
                    return new List<string>();
                }
            }
        }

        public string GetServicePack()
        {
            try
            {
                // Both service pack methods use the same marker as Version and Edition, so a
                // caller checks for "UnableToObtain" the same way for every string member.
                return this.visualStudio != null ? this.visualStudio.GetServicePack() : UnableToObtainString;
            }
            catch
            {
                return UnableToObtainString;
            }
        }

        public string GetServicePackVersion()
        {
            try
            {
                return this.visualStudio != null ? this.visualStudio.GetServicePackVersion() : UnableToObtainString;
            }
            catch
            {
                return UnableToObtainString;
            }
        }
    }
}
