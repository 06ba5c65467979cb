/*
 * Lists the assemblies of a distribution stored in a folder on disk, anchored by a root assembly
 * file inside that folder. PopulateItems adds the root assembly first, then every other .dll from
 * the folder and from the release's additional folders. Only files that exist, have readable
 * assembly metadata and pass CheckAssemblyConforms are kept. Release data (design folder,
 * additional folders, exclusions) comes from DistributionInfo and is matched by the root
 * assembly's version, and all disk access goes through the replaceable FileOperator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.FileSystem;

namespace Telerik.VSX.DistributionListing
{
    public class FileBasedDistribution : Distribution
    {
        /// <summary>
        /// Search pattern for directory listings of the distribution folder, the design folder and
        /// the additional folders.
        /// </summary>
        internal const string AssemblyFileFilter = "*.dll";

        private string rootAssemblyPath;
        private string rootAssemblyFileName;
        private IFileOperator fileOperator;
        private IAssemblyDescriptionRetriever assemblyDescriptionRetriever;
        /// <summary>
        /// Cached simple names of the additional-path assemblies; it is filled on the first
        /// conformity check and never refreshed.
        /// </summary>
        private IList<string> additionalPathsAssembliesNames;

        protected internal FileBasedDistribution(string distributionFolder, string rootAssemblyFileName,
                                                 DistributionInfo distributionInfo,
                                                 IAssemblyDescriptionRetriever assemblyDescriptionRetriever)
            : base(distributionInfo)
        {
            this.DistributionFolder = distributionFolder;
            this.rootAssemblyFileName = rootAssemblyFileName;
            this.assemblyDescriptionRetriever = assemblyDescriptionRetriever;
        }

        public IFileOperator FileOperator
        {
            get
            {
                if (this.fileOperator == null)
                {
                    this.fileOperator = new FileOperator();
                }
                return this.fileOperator;
            }

            set
            {
                this.fileOperator = value;
            }
        }

        /// <summary>
        /// Built from DistributionFolder and the root file name and then cached; it is rebuilt only
        /// while the cache is null or empty.
        /// </summary>
        protected virtual string RootAssemblyPath
        {
            get
            {
                if (string.IsNullOrEmpty(this.rootAssemblyPath))
                {
                    this.rootAssemblyPath = this.FileOperator.CombinePath(this.DistributionFolder, this.rootAssemblyFileName);
                }
                return this.rootAssemblyPath;
            }
        }

        protected string DistributionFolder
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns full paths of the .dll files in the release's design folder, or an empty list
        /// when that folder does not exist.
        /// </summary>
        public virtual IList<string> GetDesignAssemblyFiles()
        {
            var assemblies = new List<string>();

            var designPath = this.FileOperator.CombinePath(this.DistributionFolder, this.GetDesignDirectoryRelativePath());

            if (FileOperator.CheckDirectoryExists(designPath))
            {
                var designFiles = FileOperator.GetDirectoryFiles(designPath, AssemblyFileFilter);
                assemblies.AddRange(designFiles);
            }

            return assemblies;
        }

        /// <summary>
        /// Uses the root assembly's full version to choose the release; that release must exist and
        /// define DesignAssembliesRelativePath for a path to come back.
        /// </summary>
        public virtual string GetDesignDirectoryRelativePath()
        {
            var releaseInfo = this.DistributionInfo.FindReleaseByVersion(this.RootAssembly.AssemblyName.Version);
            return releaseInfo.DesignAssembliesPath.Path;
        }

        /// <summary>
        /// Both extra checks run even when the base check already passes, so the first call also
        /// builds the cached list of additional names.
        /// </summary>
        public override bool CheckAssemblyConforms(AssemblyName assemblyName, bool compareVersions)
        {
            var isAdditional = this.CheckIsAssemblyAdditional(assemblyName);
            var isAdditionalPathAssembly = CheckIsAssemblyFromAdditionPath(assemblyName);

            return base.CheckAssemblyConforms(assemblyName, compareVersions) || isAdditional || isAdditionalPathAssembly;
        }

        /// <summary>
        /// For each relative folder of the matching release, skips folders that do not exist, lists
        /// their .dll files and drops those named in the folder's exclude list; with no root
        /// assembly or no release the result is empty.
        /// </summary>
        protected virtual IList<string> GetAdditionalPathsAssemblies()
        {
            var result = new List<string>();
            if (this.RootAssembly == null)
            {
                return result;
            }
            var releaseInfo = this.DistributionInfo.FindReleaseByVersion(this.RootAssembly.AssemblyName.Version);
            if (releaseInfo != null)
            {
                // Relies on ComponentReleaseInfo and AdditionalDistributionPathsInfo creating
                // non-null defaults, because neither level is null-checked here.
                foreach (var info in releaseInfo.AdditionalPaths.AdditionalDistributionFolders)
                {
                    var path = this.FileOperator.CombinePath(this.DistributionFolder, info.Path);
                    if (!this.FileOperator.CheckDirectoryExists(path))
                    {
                        continue;
                    }
                    var assemblies = this.FileOperator.GetDirectoryFiles(path, AssemblyFileFilter);
                    var filteredAssemblies = this.GetFilteredFilePathsByFileNames(assemblies, info.ExcludeAssemblyNames);
                    result.AddRange(filteredAssemblies);
                }
            }

            return result;
        }

        /// <summary>
        /// Nothing is added when no root assembly exists; otherwise the root item comes first.
        /// </summary>
        protected override void PopulateItems(DistributionItemList items)
        {
            if (this.RootAssembly == null)
            {
                return;
            }

            items.Add(this.CreateDistributionItem(this.RootAssembly));

            var assemblyFiles = this.GetAllAssemblyFiles();
            foreach (var assemblyFile in assemblyFiles)
            {
                // The root file also appears in the directory listing, so a case-insensitive path
                // match skips it and prevents a second item for the same file.
                if (assemblyFile.Equals(this.RootAssemblyPath, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var assemblyWrap = this.CreateValidAssemblyWrap(assemblyFile);
                if (assemblyWrap != null)
                {
                    var distributionItem = this.CreateDistributionItem(assemblyWrap);
                    items.Add(distributionItem);
                }
            }
        }

        /// <summary>
        /// The description is looked up by the assembly's simple name, and the item keeps a
        /// reference to this distribution.
        /// </summary>
        protected virtual IDistributionItem CreateDistributionItem(AssemblyWrap assemblyWrap)
        {
            var description = this.assemblyDescriptionRetriever.GetDescription(assemblyWrap.AssemblyName.Name);
            return new DistributionItem(assemblyWrap, description, this);
        }

        /// <summary>
        /// Reads the assembly identity from the file's metadata without loading the assembly; a
        /// file that is not a valid assembly gives null, while other I/O errors still propagate.
        /// </summary>
        protected virtual AssemblyName GetAssemblyName(string assemblyPath)
        {
            try
            {
                return AssemblyName.GetAssemblyName(assemblyPath);
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the root file is missing or is not a valid assembly.
        /// </summary>
        protected override AssemblyWrap CreateRootAssembly()
        {
            if (!this.FileOperator.CheckExists(this.RootAssemblyPath))
            {
                return null;
            }

            var assemblyName = this.GetAssemblyName(this.RootAssemblyPath);
            if (assemblyName != null)
            {
                return this.CreateAssemblyWrap(this.RootAssemblyPath, assemblyName);
            }
            return null;
        }

        /// <summary>
        /// Compares file names without extension, ignoring case, e.g. an exclusion "Foo.Data"
        /// removes both Foo.Data.dll and foo.data.DLL.
        /// </summary>
        protected IList<string> GetFilteredFilePathsByFileNames(IList<string> assemblies, IList<string> excludeAssemblyNames)
        {
            var result = new List<string>();

            foreach (var assembly in assemblies)
            {
                var assemblyName = this.FileOperator.GetFileNameWithoutExtension(assembly);
                if (!excludeAssemblyNames.Contains(assemblyName, new InvariantCultureIgnoreCaseCompaper()))
                {
                    result.Add(assembly);
                }
            }

            return result;
        }

        /// <summary>
        /// A candidate is dropped when its file is missing, its metadata cannot be read, or it
        /// fails the version-aware conformity check.
        /// </summary>
        private AssemblyWrap CreateValidAssemblyWrap(string assemblyLoadInformation)
        {
            if (!this.FileOperator.CheckExists(assemblyLoadInformation))
            {
                return null;
            }

            var assemblyName = this.GetAssemblyName(assemblyLoadInformation);
            if (assemblyName == null || !this.CheckAssemblyConforms(assemblyName, true))
            {
                return null;
            }

            return this.CreateAssemblyWrap(assemblyLoadInformation, assemblyName);
        }

        private IList<string> GetAllAssemblyFiles()
        {
            var allAssemblies = new List<string>();

            allAssemblies.AddRange(this.GetDistributionFolderAssemblyFiles());

            // Reference comparison with the shared Empty instance: a distribution without real
            // release data skips the additional folders.
            if (this.DistributionInfo != DistributionInfo.Empty)
            {
                allAssemblies.AddRange(this.GetAdditionalPathsAssemblies());
            }

            // Culture-sensitive ordering of full paths, which fixes the item order whatever order
            // the directory listings return.
            allAssemblies.Sort((a, b) => a.CompareTo(b));

            return allAssemblies;
        }

        private IList<string> GetDistributionFolderAssemblyFiles()
        {
            return this.FileOperator.GetDirectoryFiles(this.DistributionFolder, AssemblyFileFilter);
        }

        /// <summary>
        /// Matches the simple name, ignoring case, against the cached additional-path names; a file
        /// added to those folders later is not recognized.
        /// </summary>
        private bool CheckIsAssemblyFromAdditionPath(AssemblyName assemblyName)
        {
            var result = false;
            if (this.additionalPathsAssembliesNames == null)
            {
                var additionalAssemblies = this.GetAdditionalPathsAssemblies();
                this.additionalPathsAssembliesNames = additionalAssemblies.Select(x => this.FileOperator.GetFileNameWithoutExtension(x)).ToList();
            }
            foreach (var additionalName in this.additionalPathsAssembliesNames)
            {
                if (assemblyName.Name.Equals(additionalName, StringComparison.InvariantCultureIgnoreCase))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// String comparer that ignores case, used for exclusion lookups.
        /// </summary>
        private class InvariantCultureIgnoreCaseCompaper : IEqualityComparer<string>
        {
            public bool Equals(string x, string y)
            {
                return string.Equals(x, y, StringComparison.InvariantCultureIgnoreCase);
            }

            /// <summary>
            /// A constant hash gives any two strings that are equal apart from case the same hash
            /// code, as the comparer contract requires.
            /// </summary>
            public int GetHashCode(string obj)
            {
                return 0;
            }
        }
    }
}
