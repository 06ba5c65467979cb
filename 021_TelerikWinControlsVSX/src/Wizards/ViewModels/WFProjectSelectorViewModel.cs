/*
 * Project-type selector that offers this product's six project types and filters them by the
 * distribution version and by the target framework given at construction. All instances share one
 * static list of types. A new filter is created on every read of Filter, so it uses the
 * DistributionVersion that is current at that time.
 */
using System;
using System.Collections.Generic;
using Telerik.VSX.Filtering;
using Telerik.VSX.Models;
using Telerik.VSX.ProjectTypeListing;
using Telerik.VSX.ViewModels;
using Telerik.WinControls.VSX.ProjectManagement.NewProject.ProjectModels;

namespace Telerik.WinControls.VSX.Wizards.ViewModels
{
    internal class WFProjectSelectorViewModel : ProjectTypeSelectorViewModel
    {
        #region Fields

        private readonly Version targetFrameworkVersion;
        /// <summary>
        /// Static and shared, so every selector returns the same model instances, and a change to
        /// this list or to any model in it affects them all.
        /// </summary>
        private static readonly List<ProjectTypeModel> WFProjectTypes = new List<ProjectTypeModel>
                                                                             {
                                                                                 new StandardProjectTypeModel(),
                                                                                 new WordProjectTypeModel(),
                                                                                 new CalendarProjectTypeModel(),
                                                                                 new MailProjectTypeModel(),
                                                                                 new OutlookProjectTypeModel(),
                                                                                 new ExcelProjectTypeModel()
                                                                             };
        #endregion

        #region Ctor

        public WFProjectSelectorViewModel(Version targetFrameworkVersion)
        {
            // Stored once at construction, so every filter this selector creates uses the same
            // framework version.
            this.targetFrameworkVersion = targetFrameworkVersion;
        }
        #endregion

        #region Public members

        public override IFilter<ProjectTypeModel> Filter
        {
            get
            {
                return new SupportedProjectTypeFilterer(DistributionVersion, this.targetFrameworkVersion);
            }
        }

        #endregion

        #region Protected overrides

        protected override List<ProjectTypeModel> GetAllProjectTypes()
        {
            // The shared list itself is returned rather than a copy, so callers that change it
            // change it for every selector.
            return WFProjectTypes;
        }

        #endregion
        
    }
}
