/*
 * Backs a picker of project types for a chosen distribution version. All project types come from
 * the subclass once, sorted by display order and cached. Each change of DistributionVersion
 * filters a copy of that list, publishes it as ProjectTypes, and then restores the previous
 * selection if it survived the filter. Selection prefers supported project types and falls back to
 * the first listed type when nothing is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Helpers;
using Telerik.VSX.Models;
using Telerik.VSX.Filtering;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.ViewModels
{
    internal abstract class ProjectTypeSelectorViewModel
        : ViewModelBase
    {

        private Version distributionVersion;
        private List<ProjectTypeModel> projectTypes;
        private ProjectTypeModel currentProjectType;
        private List<ProjectTypeModel> allProjectTypes;

        public abstract IFilter<ProjectTypeModel> Filter
        {
            get;
        }


        public ProjectTypeSelectorViewModel()
        {
        }

        public List<ProjectTypeModel> AllProjectTypes
        {
            get
            {
                if (this.allProjectTypes == null)
                {
                    this.allProjectTypes = this.GetAllProjectTypes();
                    DisplayOrderSorter<ProjectTypeModel> sorter = new DisplayOrderSorter<ProjectTypeModel>();
                    this.allProjectTypes = sorter.GetSorted(this.allProjectTypes);
                }

                return this.allProjectTypes;
            }
        }

        /// <summary>
        /// Get all project types
        /// </summary>
        protected abstract List<ProjectTypeModel> GetAllProjectTypes();

        public List<ProjectTypeModel> ProjectTypes
        {
            get
            {
                return projectTypes;
            }
            private set
            {
                // This is a reference comparison, so a new list object always raises the
                // notification, even when its contents are the same.
                if (projectTypes != value)
                {
                    projectTypes = value;
                    this.RaisePropertyChanged("ProjectTypes");

                }
            }
        }

        public ProjectTypeModel CurrentProjectType
        {
            get
            {
                // Default selection happens on read and goes through the setter, so the
                // supported-type rule below still applies.
                if (currentProjectType == null && ProjectTypes != null && ProjectTypes.Any())
                {
                    this.CurrentProjectType = this.ProjectTypes[0];
                }
                return currentProjectType;
            }
            set
            {
                // An unsupported choice is swapped for the first supported type when the list has
                // one. If no type is supported, the unsupported value is kept; null always passes
                // through.
                if (value != null && !value.IsSupportedProjectType
                      && ProjectTypes != null && ProjectTypes.Any(x => x.IsSupportedProjectType))
                {
                    currentProjectType = ProjectTypes.First(x => x.IsSupportedProjectType);
                }
                else
                {
                    currentProjectType = value;
                }

                this.RaisePropertyChanged("CurrentProjectType");
            }
        }

        public virtual Version DistributionVersion
        {
            get
            {
                return distributionVersion;
            }
            set
            {
                // Setting the same version again skips the reload.
                if (distributionVersion != value)
                {
                    distributionVersion = value;
                    this.InvalidateProjects();
                }
            }
        }

        protected void InvalidateProjects()
        {
            var projectTypesList = new List<ProjectTypeModel>(AllProjectTypes);
            // The filter runs on a copy so the cached full list stays intact for later version
            // changes.
            Filter.Filter(projectTypesList);

            // This is read before ProjectTypes is replaced; with no selection yet, the read picks
            // the first item of the old list.
            var oldProjectType = this.CurrentProjectType;

            ProjectTypes = projectTypesList;

            TryPreselectOldProjectType(oldProjectType);
        }

        private void TryPreselectOldProjectType(ProjectTypeModel projectType)
        {
            if (projectType != null
                && ProjectTypes != null
                && ProjectTypes.Contains(projectType))
            {
                this.CurrentProjectType = projectType;
            }
            else
            {
                // Clearing to null makes the next read pick the first item of the new list.
                this.CurrentProjectType = null;
            }
        }
    }
}
