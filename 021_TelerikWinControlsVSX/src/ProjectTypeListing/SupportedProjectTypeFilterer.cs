using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
using Telerik.VSX.Models;

namespace Telerik.VSX.ProjectTypeListing
{
    /// <summary>
    /// Marks which project types the chosen distribution and the project's target framework support;
    /// every type stays in the list, so an unsupported one is shown with its minimum version.
    /// </summary>
    internal class SupportedProjectTypeFilterer : IFilter<ProjectTypeModel>
    {
        private readonly Version distributionVersion;
        private readonly Version targetFrameworkVersion;

        /// <summary>
        /// A null version (no distribution chosen, or no target framework known yet) does not limit
        /// the types.
        /// </summary>
        public SupportedProjectTypeFilterer(Version distributionVersion, Version targetFrameworkVersion)
        {
            this.distributionVersion = distributionVersion;
            this.targetFrameworkVersion = targetFrameworkVersion;
        }

        public void Filter(List<ProjectTypeModel> items)
        {
            foreach (var projectType in items)
            {
                projectType.IsSupportedProjectType =
                    (this.distributionVersion == null || this.distributionVersion >= projectType.MinimumVersion) &&
                    (this.targetFrameworkVersion == null || this.targetFrameworkVersion >= projectType.MinimumSupportedFrameworkVersion);
            }
        }
    }
}
