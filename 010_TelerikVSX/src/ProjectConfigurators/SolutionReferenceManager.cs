using System;
using System.Collections.Generic;
using System.IO;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.SolutionManagement;

namespace Telerik.VSX.ProjectConfigurators
{
    /// <summary>
    /// Moves a project onto the copy of its distribution kept beside the solution: a reference to
    /// a file of the source distribution becomes a reference to the same file in the copy.
    /// </summary>
    public class SolutionReferenceManager : ISolutionReferenceManager
    {
        private readonly ISolutionStorage solutionStorage;
        private readonly ISolutionDistributionsContext distributionsContext;

        public SolutionReferenceManager(ISolutionStorage solutionStorage, ISolutionDistributionsContext distributionsContext)
        {
            this.solutionStorage = solutionStorage;
            this.distributionsContext = distributionsContext;
        }

        public virtual IList<string> CreateSolutionBasedReferences(IAssemblyWrap rootAssembly, IList<string> assemblyReferences, DistributionInfo distributionInfo, Guid projectGuid)
        {
            // A project uses one distribution of the solution at a time.
            this.distributionsContext.RemoveProjectDependency(projectGuid);
            var distribution = this.distributionsContext.AddProjectDependency(rootAssembly, projectGuid);
            this.distributionsContext.SaveChanges();

            var sourceFolder = Path.GetFullPath(distribution.SourceDistributionPath);
            var targetFolder = this.distributionsContext.GetDistributionFolder(distribution);

            var result = new List<string>();
            foreach (var reference in assemblyReferences)
            {
                result.Add(GetSolutionBasedReference(reference, sourceFolder, targetFolder));
            }

            return result;
        }

        public virtual void CleanSolutionReferenceDependencies(Guid projectGuid)
        {
            this.distributionsContext.RemoveProjectDependency(projectGuid);
            this.distributionsContext.SaveChanges();
        }

        /// <summary>
        /// References outside the source distribution's folder, and those that are no paths, are
        /// kept as they are.
        /// </summary>
        private static string GetSolutionBasedReference(string reference, string sourceFolder, string targetFolder)
        {
            if (!AssemblyWrap.IsPath(reference))
            {
                return reference;
            }

            var fullReference = Path.GetFullPath(reference);
            if (!fullReference.StartsWith(sourceFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                return reference;
            }

            var relative = PathExtensions.GetRelativePath(sourceFolder, fullReference);
            return Path.GetFullPath(Path.Combine(targetFolder, relative));
        }
    }
}
