/*
 * Keeps copies of distributions under a lib folder in the solution directory, using plain
 * file-system calls. GetDistributionFiles finds the definition file in each direct subfolder,
 * CopyDistribution fills a target folder from a source folder plus chosen subfolders, and
 * DeleteDistribution removes a folder tree. EnsureCheckedOut only clears a read-only flag and
 * CommitAllFiles does nothing; all of these are virtual so subclasses can replace them.
 */
namespace Telerik.VSX.SolutionManagement
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Keeps the copied distributions in a folder beside the solution file, one subfolder per
    /// distribution with its definition file.
    /// </summary>
    public class SolutionStorage : ISolutionStorage
    {
        /// <summary>
        /// The name of the folder beside the solution file that holds the copied distributions.
        /// </summary>
        internal const string DistributionsFolderName = "lib";

        public SolutionStorage(string solutionDirectory)
        {
            this.SolutionDirectory = solutionDirectory;
        }

        public string SolutionDirectory { get; private set; }

        public virtual string DistributionsFolder
        {
            get { return Path.Combine(this.SolutionDirectory, DistributionsFolderName); }
        }

        public virtual IList<string> GetDistributionFiles()
        {
            // Without a lib folder the result is an empty list instead of an exception from
            // GetDirectories.
            if (!Directory.Exists(this.DistributionsFolder))
            {
                return new List<string>();
            }

            // A subfolder without the definition file is skipped: with lib\A holding it and lib\B
            // not, one path is returned.
            return Directory.GetDirectories(this.DistributionsFolder)
                .Select(d => Path.Combine(d, GlobalConstants.SolutionDistributionDefinitionFileName))
                .Where(File.Exists)
                .ToList();
        }

        public virtual void CopyDistribution(string sourceFolder, IEnumerable<string> additionalRelativePaths, string targetFolder)
        {
            // Only the source's top-level files are copied here; subfolders come along only
            // through the extra relative paths, each in full.
            CopyFiles(sourceFolder, targetFolder, false);
            // A null list of extra paths is treated as empty.
            foreach (var relativePath in additionalRelativePaths ?? Enumerable.Empty<string>())
            {
                // Paths keep the same layout on both sides, e.g. Themes\Dark is copied into
                // targetFolder\Themes\Dark; paths that are not existing folders are ignored.
                var source = Path.GetFullPath(Path.Combine(sourceFolder, relativePath));
                if (Directory.Exists(source))
                {
                    CopyFiles(source, Path.GetFullPath(Path.Combine(targetFolder, relativePath)), true);
                }
            }
        }

        public virtual void DeleteDistribution(string distributionFolder)
        {
            if (Directory.Exists(distributionFolder))
            {
                Directory.Delete(distributionFolder, true);
            }
        }

        public virtual void EnsureCheckedOut(string filePath)
        {
            if (File.Exists(filePath))
            {
                var attributes = File.GetAttributes(filePath);
                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Only the read-only bit is cleared; the file's other attributes stay.
                    File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);
                }
            }
        }

        public virtual void CommitAllFiles()
        {
        }

        /// <summary>
        /// Copies the files of a folder, and of its subfolders when asked, overwriting older
        /// copies.
        /// </summary>
        protected static void CopyFiles(string sourceFolder, string targetFolder, bool recursive)
        {
            // Creates the target and any missing parents if needed; files with the same name are
            // overwritten.
            Directory.CreateDirectory(targetFolder);
            foreach (var file in Directory.GetFiles(sourceFolder))
            {
                File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)), true);
            }

            if (!recursive)
            {
                return;
            }

            foreach (var folder in Directory.GetDirectories(sourceFolder))
            {
                CopyFiles(folder, Path.Combine(targetFolder, Path.GetFileName(folder)), true);
            }
        }
    }
}
