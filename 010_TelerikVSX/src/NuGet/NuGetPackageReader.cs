/*
 * Finds which versions of a package are available in a local NuGet folder. The folder path is read
 * from a registry value named by the repository key, every .nupkg file below it is listed and
 * cached, and each matching file name is parsed into a Version. GetPackageLatestVersion builds on
 * GetPackageAvailableVersions, which loads the file list lazily on first use. Registry and file
 * access failures are rethrown as this library's own exception types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Registry;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// Reads the available NuGet packages from a repository folder registered in the Windows Registry.
    /// </summary>
    public class NuGetPackageReader : INuGetPackageReader
    {
        private const string RegistryValueNotFoundExceptionMessage = "NuGet registry repository {0} not found.";
        private const string NuGetRepositoryAccessDeniedExceptionMessage = "The caller does not have the required permission to access the NuGet packages folder.";
        private const string NuGetRegistryAccessDeniedExceptionMessage = "The caller does not have the required permission to access the NuGet repository registry key.";

        /// <summary>
        /// Registry key under which the repository key name is looked up as a value name; the
        /// public constructor reads it from LocalMachine.
        /// </summary>
        private const string NuGetRepositoryKey = @"SOFTWARE\NuGet\Repository";

        private readonly IRegistryOperator registryOperator;
        private readonly IFileOperator fileOperator;
        private readonly string repositoryKeyName;

        /// <summary>
        /// Cache of all .nupkg files, filled on the first version query and kept for the reader's
        /// lifetime, so packages added to the folder later are not seen. It stays null if loading
        /// throws, so the next call tries again.
        /// </summary>
        private IEnumerable<FileInfo> allPackages;

        /// <summary>
        /// Initializes a new instance of the <see cref="NuGetPackageReader"/> class.
        /// </summary>
        /// <param name="repositoryKeyName">The repository key name from the Windows Registry.</param>
        public NuGetPackageReader(string repositoryKeyName)
            : this(repositoryKeyName, RegistryOperator.LocalMachine, new FileOperator())
        {
        }

        /// <summary>
        /// Lets the registry and file access be replaced, for example in tests.
        /// </summary>
        internal NuGetPackageReader(string repositoryKeyName, IRegistryOperator registryOperator, IFileOperator fileOperator)
        {
            this.repositoryKeyName = repositoryKeyName;
            this.registryOperator = registryOperator;
            this.fileOperator = fileOperator;
        }

        /// <summary>
        /// Gets all available NuGet versions of given package.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <returns>All NuGet versions of given package.</returns>
        public IList<Version> GetPackageAvailableVersions(string packageName)
        {
            if (this.allPackages == null)
            {
                this.allPackages = this.GetAllPackages();
            }

            // Matching is an ordinal, case-sensitive substring test on the file name, so files of
            // other packages whose names contain this one can also be picked up;
            // GetPackageVersions drops those whose remaining text doesn't parse as a version.
            var packages = this.allPackages.Where(f => f.Name.Contains(packageName));           
            var versions = this.GetPackageVersions(packageName, packages);

            return versions;
        }

        /// <summary>
        /// Gets the latest version of given package.
        /// </summary>
        /// <param name="packageName">Name of the package.</param>
        /// <returns>The latest version of given package.</returns>
        public Version GetPackageLatestVersion(string packageName)
        {
            var packageVersions = this.GetPackageAvailableVersions(packageName);

            if (packageVersions.Count == 0)
            {
                return null;
            }

            // Version compares component by component as numbers, so 1.10.0 ranks above 1.9.0.
            var version = packageVersions.OrderByDescending(v => v).First();
            return version;
        }

        private IEnumerable<FileInfo> GetAllPackages()
        {
            string value;

            try
            {
                // A missing value, or one that is not a string, gives null here and is reported as
                // not found below.
                value = this.registryOperator.GetValue(NuGetRepositoryKey, this.repositoryKeyName) as string;
            }
            catch (SecurityException ex)
            {
                throw new NuGetRegistryAccessDeniedException(NuGetRegistryAccessDeniedExceptionMessage, ex);
            }
            
            if (value == null)
            {
                throw new RegistryValueNotFoundException(string.Format(RegistryValueNotFoundExceptionMessage, this.repositoryKeyName));
            }

            IList<FileInfo> packages;

            try
            {
                // Searches the folder and all of its subfolders.
                packages = this.fileOperator.GetDirectoryFileInfos(value, "*.nupkg", SearchOption.AllDirectories);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new NuGetRepositoryAccessDeniedException(NuGetRepositoryAccessDeniedExceptionMessage, ex);
            }
            catch (SecurityException ex)
            {
                throw new NuGetRepositoryAccessDeniedException(NuGetRepositoryAccessDeniedExceptionMessage, ex);
            }

            return packages;
        }

        private IList<Version> GetPackageVersions(string packageName, IEnumerable<FileInfo> packages)
        {
            var versions = new List<Version>();

            foreach (var package in packages)
            {
                // Cuts packageName's length off the front of the file name and then trims dots:
                // "Foo.1.2.3.nupkg" with "Foo" gives ".1.2.3", then "1.2.3". The cut assumes the
                // name starts with packageName.
                var version = this.GetStringEnding(Path.GetFileNameWithoutExtension(package.Name), packageName);
                version = version.Trim('.');

                Version packageVersion;
                // Remainders that are not a plain numeric version of two to four parts, such as
                // "1.0.0-beta", fail to parse and are skipped without error.
                var parsed = Version.TryParse(version, out packageVersion);

                if(parsed)
                {
                    versions.Add(packageVersion);
                }
            }

            return versions;
        }

        private string GetStringEnding(string fullString, string stringBeginning)
        {
            var ending = fullString.Substring(stringBeginning.Length);
            return ending;
        }
    }
}
