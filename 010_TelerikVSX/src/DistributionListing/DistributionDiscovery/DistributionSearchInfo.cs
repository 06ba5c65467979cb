/*
 * Holds the search settings for finding distributions: folder names to scan, the simple names of
 * assemblies that identify a distribution, and the file names derived from them. Each list is
 * created empty on first read, so callers fill it through its getter.
 */
using System.Collections.Generic;
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
    public class DistributionSearchInfo
    {
        private IList<string> rootAssemblyNames;
        private IList<string> binaryFileFolderNames;
        private IList<string> distributionIdentifierAssemblyFileNames;

        public string ProductInstallationKeyName
        { get; set; }

        public IList<string> BinaryFileFolderNames
        {
            get
            {
                if (this.binaryFileFolderNames == null)
                {
                    this.binaryFileFolderNames = new List<string>();
                }

                return this.binaryFileFolderNames;
            }
        }

        public IList<string> DistributionIdentifierAssemblyNames
        {
            get
            {
                // rootAssemblyNames backs this property, and every read returns the same list
                // instance.
                if (this.rootAssemblyNames == null)
                {
                    this.rootAssemblyNames = new List<string>();
                }
                return this.rootAssemblyNames;
            }
        }

        public IList<string> DistributionItentifierAssemblyFileNames
        {
            get
            {
                // The file-name list is built only once, from the identifier names present at that
                // moment; names added later never appear in it.
                if (this.distributionIdentifierAssemblyFileNames == null)
                {
                    this.distributionIdentifierAssemblyFileNames = new List<string>();
                    foreach (var subproductAssemblyName in this.DistributionIdentifierAssemblyNames)
                    {
                        var assemblyFileName = this.GetAssemblyFileName(subproductAssemblyName);
                        this.distributionIdentifierAssemblyFileNames.Add(assemblyFileName);
                    }
                }
                return this.distributionIdentifierAssemblyFileNames;
            }
        }

        /// <summary>
        /// Appends ".dll" to the simple name, e.g. "Foo.Controls" gives "Foo.Controls.dll"; a
        /// subclass can override this to map names differently.
        /// </summary>
        protected virtual string GetAssemblyFileName(string assemblyShortName)
        {
            return string.Format("{0}.dll", assemblyShortName);
        }
    }
}
