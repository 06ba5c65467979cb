/*
 * Supplies the WinForms-specific parts of a generic factory of checkable project items: the pairs
 * of target framework versions it exposes through FrameworkConstraints, and one projects presenter
 * per framework version, titled with that version. Neither override reads the distribution token.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.DistributionListing;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfigurators;
using Telerik.VSX.ProjectListing;

namespace Telerik.WinControls.VSX.ProjectConfigurators
{
    internal class CheckableProjectItemsFactory : CheckableProjectItemsFactory<PathDistributionToken, ProjectsPresenter>
    {
        private const string ProjectTargetFrameworkFormatString = "Telerik WinForms projects targeting .NET Framework {0} controls";

        /// <summary>
        /// Holds two pairs: 2.0 with 3.5, and 4.0 with the maximum supported version. The base
        /// class reads them only through FrameworkConstraints, and this instance is created once
        /// for each factory.
        /// </summary>
        private readonly IDictionary<Version, Version> frameworkConstraints = new Dictionary<Version, Version>
            {
                 { TargetFrameworkConstants.Net20Version , TargetFrameworkConstants.Net35Version },
                 { TargetFrameworkConstants.Net40Version , TargetFrameworkConstants.NetMaximumSupportedVersion }
            };

        public CheckableProjectItemsFactory(IList<CheckableItem<IProjectWrapUIComponents>> checkableProjectItems)
            : base(checkableProjectItems)
        {
        }

        protected override IDictionary<Version, Version> FrameworkConstraints
        {
            get { return this.frameworkConstraints; }
        }

        protected override ProjectsPresenter CreateProjectsPresenter(PathDistributionToken distributionToken, Version targetFrameworkVersion)
        {
            // The title comes from the override below, so the presenter and any other caller of
            // GetProjectItemsTitle show the same text.
            string itemsTitle = this.GetProjectItemsTitle(distributionToken, targetFrameworkVersion);
            return new ProjectsPresenter(itemsTitle, targetFrameworkVersion);
        }

        protected override string GetProjectItemsTitle(PathDistributionToken distributionToken, Version targetFrameworkVersion)
        {
            // The version is formatted straight into the template. For a version of 4.0 this gives
            // "Telerik WinForms projects targeting .NET Framework 4.0 controls".
            return string.Format(ProjectTargetFrameworkFormatString, targetFrameworkVersion);
        }
    }
}
