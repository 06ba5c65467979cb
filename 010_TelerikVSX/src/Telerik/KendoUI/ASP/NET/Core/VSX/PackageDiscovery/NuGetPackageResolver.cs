/*
 * Locates a NuGet package file in a distribution folder by trying identifier names in list order.
 * File access goes through IFileOperator, which defaults to FileOperator and can be substituted.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.KendoUI.ASP.NET.Core.VSX.PackageDiscovery
{
    public class NuGetPackageResolver
    {
        private readonly IFileOperator fileOperator;
        private readonly string distributionPath;
        private readonly IList<string> distributionIdentifierNames;

        public NuGetPackageResolver(string distributionPath, IList<string> distributionIdentifierNames)
            : this(distributionPath, distributionIdentifierNames, new FileOperator())
        {

        }

        public NuGetPackageResolver(string distributionPath, IList<string> distributionIdentifierNames, IFileOperator fileOperator)
        {
            this.distributionPath = distributionPath;
            this.distributionIdentifierNames = distributionIdentifierNames;
            this.fileOperator = fileOperator;
        }

        /// <summary>
        /// Searches only the top directory for each name. The first name with any non-symbols match
        /// wins, and its first file is returned; otherwise the result is string.Empty, which also
        /// applies to an empty name list. For example, Pkg.nupkg and Pkg.SYMBOLS.nupkg leave only
        /// Pkg.nupkg, because the suffix test ignores case.
        /// </summary>
        public string GetPath()
        {
            foreach (string identifierName in this.distributionIdentifierNames)
            {
                var packages = this.fileOperator
                              .GetDirectoryFiles(this.distributionPath, identifierName, SearchOption.TopDirectoryOnly)
                              .Where(f => !f.EndsWith(Telerik.VSX.ConfigurationConstants.NupkgSymbolsFileEnding, System.StringComparison.OrdinalIgnoreCase));

                if (packages.Any())
                {
                    return packages.First();
                }
            }

            return string.Empty;
        }
    }
}
