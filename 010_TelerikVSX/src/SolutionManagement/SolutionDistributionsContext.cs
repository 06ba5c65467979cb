/*
 * Tracks a solution's copied distributions and the projects that depend on each, holding changes
 * in memory until SaveChanges. The distribution list is loaded lazily from the storage's
 * definition files. Additions and removals are tracked separately, so a save copies only new
 * distributions, deletes only dropped ones that were saved before, and rewrites only definitions
 * that are new or whose dependents changed. Callers record dependencies, may call
 * RemoveUnusedDistributions, and then call SaveChanges.
 */
namespace Telerik.VSX.SolutionManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Telerik.VSX.DistributionListing.Serialization;
    using Telerik.VSX.Internal.Assembly;
    using Telerik.VSX.WizardEngine.Helpers;

    /// <summary>
    /// Loads the solution's distributions from their definition files on first use and writes
    /// back only what changed.
    /// </summary>
    public class SolutionDistributionsContext : ISolutionDistributionsContext
    {
        private const string LogTitle = "Solution distribution";

        private readonly ISolutionStorage solutionStorage;
        private readonly ISolutionDistributionOperator distributionOperator;
        private readonly DistributionInfo distributionInfo;
        /// <summary>
        /// Distributions created since the last save, which SaveChanges has not yet copied into the
        /// solution.
        /// </summary>
        private readonly HashSet<SolutionDistribution> addedDistributions = new HashSet<SolutionDistribution>();
        /// <summary>
        /// Previously saved distributions dropped since the last save; SaveChanges deletes their
        /// folders.
        /// </summary>
        private readonly List<SolutionDistribution> removedDistributions = new List<SolutionDistribution>();
        /// <summary>
        /// Stays null until Distributions is first read.
        /// </summary>
        private List<SolutionDistribution> distributions;

        public SolutionDistributionsContext(ISolutionStorage solutionStorage, ISolutionDistributionOperator distributionOperator, ILogService logService, DistributionInfo distributionInfo)
        {
            this.solutionStorage = solutionStorage;
            this.distributionOperator = distributionOperator;
            this.LogService = logService;
            this.distributionInfo = distributionInfo;
        }

        public ILogService LogService { get; private set; }

        protected IList<SolutionDistribution> Distributions
        {
            get
            {
                if (this.distributions == null)
                {
                    // Definition files for which the operator returns null are left out of the
                    // list.
                    this.distributions = this.solutionStorage.GetDistributionFiles()
                        .Select(f => this.distributionOperator.LoadSolutionDistribution(f, this.distributionInfo))
                        .Where(d => d != null)
                        .ToList();
                }

                return this.distributions;
            }
        }

        public virtual SolutionDistribution AddProjectDependency(IAssemblyWrap rootAssembly, Guid projectGuid)
        {
            var distribution = this.distributionOperator.GetDistributionByRootAssembly(this.Distributions, rootAssembly);
            // No distribution matches the root assembly, so a new one is created; the project guid
            // goes to CreateSolutionDistribution rather than being added to DependentProjects
            // here.
            if (distribution == null)
            {
                distribution = this.distributionOperator.CreateSolutionDistribution(rootAssembly, this.distributionInfo, projectGuid);
                this.Distributions.Add(distribution);
                this.addedDistributions.Add(distribution);
                // If an equal distribution is pending deletion, this stops SaveChanges from
                // deleting a folder it is about to copy.
                this.removedDistributions.Remove(distribution);
                return distribution;
            }

            // An existing distribution gains the project as a dependent, and the operator is asked
            // to ensure its source path for this assembly.
            distribution.DependentProjects.Add(projectGuid);
            this.distributionOperator.EnsureDistributionSourcePath(distribution, rootAssembly);
            return distribution;
        }

        public virtual void RemoveProjectDependency(Guid projectGuid)
        {
            // Removes the project from every distribution but drops none of them; a distribution
            // left with no dependents remains until RemoveUnusedDistributions runs.
            foreach (var distribution in this.Distributions)
            {
                distribution.DependentProjects.Remove(projectGuid);
            }
        }

        public virtual string GetDistributionFolder(SolutionDistribution distribution)
        {
            // The directory name and extension are joined with no separator to form the folder
            // name.
            return Path.Combine(this.solutionStorage.DistributionsFolder, distribution.SolutionDirectoryName + distribution.SolutionDirectoryExtension);
        }

        public virtual void RemoveUnusedDistributions()
        {
            // ToList takes a snapshot, so the list can be changed inside the loop.
            var unused = this.Distributions.Where(d => d.DependentProjects.Count == 0).ToList();
            foreach (var distribution in unused)
            {
                this.Distributions.Remove(distribution);
                // A distribution created since the last save has no copy yet and is simply
                // forgotten; only previously saved distributions are queued for deletion.
                if (!this.addedDistributions.Remove(distribution))
                {
                    this.removedDistributions.Add(distribution);
                }
            }
        }

        public virtual void SaveChanges()
        {
            // Folders of removed distributions are deleted before any new distribution is copied.
            foreach (var distribution in this.removedDistributions)
            {
                var folder = this.GetDistributionFolder(distribution);
                this.solutionStorage.DeleteDistribution(folder);
                this.LogService.Info(distribution.SolutionDirectoryName, LogTitle, "Removed " + folder);
            }

            foreach (var distribution in this.Distributions)
            {
                var folder = this.GetDistributionFolder(distribution);
                var definitionFile = Path.Combine(folder, GlobalConstants.SolutionDistributionDefinitionFileName);
                // A new distribution is copied and its definition written. An existing
                // distribution has its definition rewritten only when its dependents changed, and
                // the file is checked out before it is written.
                var isNew = this.addedDistributions.Contains(distribution);
                if (isNew)
                {
                    this.solutionStorage.CopyDistribution(distribution.SourceDistributionPath, distribution.SourceDistributionAdditionalPaths, folder);
                    this.LogService.Info(distribution.SolutionDirectoryName, LogTitle, "Copied to " + folder);
                }

                if (isNew || distribution.DependentProjectsChanged)
                {
                    this.solutionStorage.EnsureCheckedOut(definitionFile);
                    this.distributionOperator.SaveSolutionDistribution(definitionFile, distribution);
                }
            }

            // Clearing both sets makes the next save treat every listed distribution as already on
            // disk.
            this.addedDistributions.Clear();
            this.removedDistributions.Clear();
        }
    }
}
