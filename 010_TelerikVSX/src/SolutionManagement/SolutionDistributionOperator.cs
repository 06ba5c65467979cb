/*
 * Creates, loads and saves solution distributions, converting between the in-memory
 * SolutionDistribution and its XML definition file. A distribution made from a root assembly takes
 * its version, trial flag and source folder from that assembly and starts with the given project
 * as its only dependent. A distribution loaded from a file takes version, trial flag and
 * dependencies from the file and its directory name from the file's parent folder; it has no
 * source path until EnsureDistributionSourcePath supplies one. File reads and writes go through
 * HandleUnauthorizedAccessException, which reports access-denied errors to the error tracker and
 * swallows them.
 */
namespace Telerik.VSX.SolutionManagement
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Telerik.VSX.DistributionListing.Serialization;
    using Telerik.VSX.ErrorReporting.Tracking;
    using Telerik.VSX.Helpers;
    using Telerik.VSX.Internal.Assembly;

    public class SolutionDistributionOperator : ISolutionDistributionOperator
    {
        private readonly ISerializer<SolutionDistributionDefinition> serializer;
        private readonly IDeserializer<SolutionDistributionDefinition> deserializer;
        private readonly IHandledErrorTracker handledErrorTracker;

        /// <summary>
        /// A single default serializer object acts as both the serializer and the deserializer.
        /// </summary>
        public SolutionDistributionOperator()
        {
            var defaultSerializer = new Serializer<SolutionDistributionDefinition>();
            this.serializer = defaultSerializer;
            this.deserializer = defaultSerializer;
            this.handledErrorTracker = new HandledErrorTracker();
        }

        public SolutionDistributionOperator(
            ISerializer<SolutionDistributionDefinition> serializer, 
            IDeserializer<SolutionDistributionDefinition> deserializer, 
            IHandledErrorTracker handledErrorTracker)
        {
            this.serializer = serializer;
            this.deserializer = deserializer;
            this.handledErrorTracker = handledErrorTracker;
        }

        public virtual SolutionDistribution CreateSolutionDistribution(IAssemblyWrap rootAssembly, DistributionInfo distributionInfo, Guid projectGuid)
        {
            var sourceDistributionFolder = this.GetSourceDistributionFolder(rootAssembly);
            return new SolutionDistribution(
                rootAssembly.AssemblyName.Version,
                rootAssembly.Trial, 
                sourceDistributionFolder, 
                distributionInfo, 
                new HashSet<Guid>() { projectGuid });
        }

        public SolutionDistribution LoadSolutionDistribution(string distributionFilePath, DistributionInfo distributionInfo)
        {
            return this.CreateSolutionDistribution(distributionFilePath, distributionInfo);
        }

        public void SaveSolutionDistribution(string distributionFilePath, SolutionDistribution solutionDistribution)
        {
            var solutionDistributionDefinition = solutionDistribution.GetDefinition();
            // An access-denied failure while writing is tracked and not thrown, so the caller
            // cannot tell from this method whether the file was written.
            this.HandleUnauthorizedAccessException(() => this.SerializeSolutionDistributionDefinition(distributionFilePath, solutionDistributionDefinition));
        }

        public virtual SolutionDistribution GetDistributionByRootAssembly(IList<SolutionDistribution> distributions, IAssemblyWrap rootAssembly)
        {
            // Matches on the same version and trial pair that SolutionDistribution.Equals uses,
            // and returns null when no entry matches.
            return distributions
                .FirstOrDefault(x => x.IsTrial == rootAssembly.Trial && x.Version == rootAssembly.AssemblyName.Version);
        }

        public void EnsureDistributionSourcePath(SolutionDistribution distribution, IAssemblyWrap assemblyWrap)
        {
            distribution.EnsureDistributionSourcePath(this.GetSourceDistributionFolder(assemblyWrap));
        }

        protected virtual SolutionDistribution CreateSolutionDistribution(string distributionFilePath, DistributionInfo distributionInfo)
        {
            // Stays null when reading fails with access denied, and the method then returns null.
            // The wrapper in DeserializeSolutionDistributionDefinition catches that error first,
            // before this outer one.
            SolutionDistributionDefinition solutionDistributionDefinition = null;
            this.HandleUnauthorizedAccessException(() =>
            {
                solutionDistributionDefinition = this.DeserializeSolutionDistributionDefinition(distributionFilePath);
            });

            if (solutionDistributionDefinition == null)
            {
                return null;
            }

            // The version text must parse; a malformed or null value makes the Version constructor
            // throw, and that exception is outside any handler here.
            var version = new Version(solutionDistributionDefinition.VersionString);
            // The directory name is the last segment of the folder holding the file: for a file
            // inside root\1.2.3.4.Trial it is 1.2.3.4.Trial.
            var parentDirectoryPath = Path.GetDirectoryName(distributionFilePath);
            var solutionDirectoryName = Path.GetFileName(parentDirectoryPath);

            return new SolutionDistribution(
                version,
                solutionDistributionDefinition.IsTrial,
                null,
                distributionInfo,
                solutionDistributionDefinition.DependentProjects,
                solutionDirectoryName);
        }

        protected virtual SolutionDistributionDefinition DeserializeSolutionDistributionDefinition(string distributionFilePath)
        {
            SolutionDistributionDefinition distributionDefinition = null;
            this.HandleUnauthorizedAccessException(() =>
            {
                distributionDefinition = this.deserializer.Deserialize(distributionFilePath);
            });

            return distributionDefinition;
        }

        protected virtual void SerializeSolutionDistributionDefinition(string distributionFilePath, SolutionDistributionDefinition solutionDistributionDefinition)
        {
            this.HandleUnauthorizedAccessException(() => this.serializer.Serialize(distributionFilePath, solutionDistributionDefinition));
        }

        /// <summary>
        /// The source folder is the directory part of the assembly's LoadInformation path.
        /// </summary>
        protected virtual string GetSourceDistributionFolder(IAssemblyWrap rootAssembly)
        {
            return Path.GetDirectoryName(rootAssembly.LoadInformation);
        }

        /// <summary>
        /// Runs the action and catches only UnauthorizedAccessException, reporting it to the
        /// tracker under fixed category names; any other exception propagates to the caller.
        /// </summary>
        protected void HandleUnauthorizedAccessException(Action action)
        {
            try
            {
                action();
            }
            catch (UnauthorizedAccessException ex)
            {
                this.handledErrorTracker.TrackHandledError(ex, "VSExtensions", "DistributionFileInteractionError");
            }
        }
    }
}
