/*
 * Describes one product distribution used by a solution, identified by version and trial flag, and
 * tracks which projects depend on it. Equality and the hash code use only version and trial, so
 * two instances with different dependent projects or paths count as equal. The dependency set is
 * copied twice at construction: once as the editable DependentProjects and once as a fixed
 * baseline, which lets DependentProjectsChanged report edits. The directory name and the
 * additional source paths are computed on first access and cached, and GetDefinition produces the
 * serializable form stored on disk.
 */
namespace Telerik.VSX.SolutionManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Telerik.VSX.DistributionListing.Serialization;
    using Telerik.VSX.Helpers;
    using Telerik.VSX.Internal.Assembly;
    using Telerik.VSX.ProjectManagement;

    public class SolutionDistribution
    {
        private readonly DistributionInfo distributionInfo;
        /// <summary>
        /// Baseline snapshot of the dependent projects taken at construction and never modified
        /// afterwards.
        /// </summary>
        private readonly HashSet<Guid> originalProjects;

        private IEnumerable<string> additionalPaths;
        private string solutionDirectoryName;

        public SolutionDistribution(Version version, bool isTrial, string sourceDistributionPath, DistributionInfo distributionInfo, HashSet<Guid> dependentProjects)
            : this(version, isTrial, sourceDistributionPath, distributionInfo, dependentProjects, null)
        {
        }

        public SolutionDistribution(Version version, bool isTrial, string sourceDistributionPath, DistributionInfo distributionInfo, HashSet<Guid> dependentProjects, string solutionDirectoryName)
        {
            this.solutionDirectoryName = solutionDirectoryName;
            this.Version = version;
            this.IsTrial = isTrial;
            this.SourceDistributionPath = sourceDistributionPath;
            // Both sets are separate copies of the argument, so edits to the caller's set or to
            // DependentProjects leave the baseline intact.
            this.DependentProjects = new HashSet<Guid>(dependentProjects);
            this.originalProjects = new HashSet<Guid>(dependentProjects);
            this.distributionInfo = distributionInfo;
        }

        public HashSet<Guid> DependentProjects { get; private set; }

        public bool DependentProjectsChanged
        {
            get 
            {
                // True when some current project is missing from the baseline or when the counts
                // differ. Example: for baseline {A,B} and current {A,C}, the intersection {A} has
                // 1 element against 2, so it has changed. For current {A}, the first test passes
                // but 1 differs from 2, so it has changed too.
                return this.DependentProjects.Intersect(this.originalProjects).Count() != this.DependentProjects.Count ||
                    this.DependentProjects.Count != this.originalProjects.Count;
            }
        }

        public bool IsTrial { get; private set; }

        public string SourceDistributionPath { get; private set; }

        public virtual IEnumerable<string> SourceDistributionAdditionalPaths
        {
            get 
            {
                // Computed once; an empty list is not null, so an empty result is also cached and
                // not recomputed.
                if (this.additionalPaths == null)
                {
                    this.additionalPaths = this.GetSourceDistributionAdditionalPaths();
                }

                return this.additionalPaths;
            }
        }

        public Version Version { get; private set; }

        public virtual string SolutionDirectoryName 
        {
            get 
            {
                if (string.IsNullOrEmpty(this.solutionDirectoryName))
                {
                    this.solutionDirectoryName = this.GetSolutionDirectoryName();
                }

                return this.solutionDirectoryName; 
            } 
        }

        public virtual string SolutionDirectoryExtension
        {
            get
            {
                return string.Empty;
            }
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, so equal instances hash alike.
            return this.Version.GetHashCode() ^ this.IsTrial.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var dist = obj as SolutionDistribution;
            if (dist == null)
            {
                return false;
            }

            return dist.Version == this.Version && dist.IsTrial == this.IsTrial;
        }

        public virtual SolutionDistributionDefinition GetDefinition()
        {
            var definition = new SolutionDistributionDefinition();
            definition.VersionString = this.Version.ToString();
            definition.IsTrial = this.IsTrial;
            definition.DependentProjects = new HashSet<Guid>(this.DependentProjects);

            return definition;
        }

        /// <summary>
        /// Fills in the source path only when none is set. A distribution loaded from file starts
        /// without one and can receive it later, while an existing value is never overwritten.
        /// </summary>
        public void EnsureDistributionSourcePath(string sourcePath)
        {
            if (string.IsNullOrEmpty(this.SourceDistributionPath))
            {
                this.SourceDistributionPath = sourcePath;
            }
        }

        protected virtual string GetSolutionDirectoryName()
        {
            return string.Format("{0}{1}", this.Version.ToString(), this.IsTrial ? ".Trial" : string.Empty);
        }

        /// <summary>
        /// Looks up the release matching this version and returns its additional folder paths. A
        /// missing release, AdditionalPaths or folder list yields an empty list rather than null.
        /// </summary>
        protected virtual IEnumerable<string> GetSourceDistributionAdditionalPaths()
        {
            var additionalPaths = new List<string>();
            var releaseInfo = this.distributionInfo.FindReleaseByVersion(this.Version);
            if (releaseInfo != null && releaseInfo.AdditionalPaths != null && releaseInfo.AdditionalPaths.AdditionalDistributionFolders != null)
            {
                var pathsToBeAdded = this.ExtractAdditionalPathsFromRelease(releaseInfo);
                additionalPaths.AddRange(pathsToBeAdded);
            }

            return additionalPaths;
        }

        private IEnumerable<string> ExtractAdditionalPathsFromRelease(ComponentReleaseInfo release)
        {
            var paths = release.AdditionalPaths.AdditionalDistributionFolders.Select(x => x.Path);

            return paths;
        }
    }
}
