/*
 * Builds the options page's model from values that earlier pages published: the selected projects,
 * the toolbox framework version, the chosen release and the DteVersion value. InitModel works out,
 * once, the load information of the release build that matches the toolbox framework. It offers
 * the toolbox update only when such a build exists and its items are not already present.
 * GetPropertyValue then reports the user's backup and toolbox choices as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Wizards.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardFramework;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards
{
    /// <summary>
    /// The options page of the upgrade wizard: the backup of the projects, and the update of the
    /// toolbox, offered when all upgraded projects target one framework group and the chosen
    /// release's controls for it are not yet in the toolbox.
    /// </summary>
    internal abstract class UpgradeProjectWizardOptionsWithToolbox<TModel, TUI> : WizardControl<TModel, TUI>
        where TModel : UpgradeProjectWizardOptionsViewModel
        where TUI : FrameworkElement, IWizardControlUI
    {
        /// <summary>
        /// Set in InitModel and handed out unchanged as ToolBoxMainAssemblyLoadInformation; it is
        /// null when no matching build was found.
        /// </summary>
        private string toolboxMainAssemblyLoadInformation;

        protected UpgradeProjectWizardOptionsWithToolbox(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
        }

        public override object GetPropertyValue(string propertyName)
        {
            switch (propertyName)
            {
                case "CreateBackup":
                    // The backup choice is encoded as the text "create" or as an empty string, not
                    // as a bool.
                    return this.Model.ShouldCreateBackup ? "create" : string.Empty;
                case "BackupFolder":
                    return this.Model.SelectedDirectory;
                case TargetFrameworkConstants.ShouldUpdateToolBox:
                    // Reports "True" only when the option was shown and left checked; otherwise it
                    // reports "False".
                    return (this.Model.ShouldShowToolbox && this.Model.ShouldUpdateToolbox).ToString();
                case "ToolBoxMainAssemblyLoadInformation":
                    return this.toolboxMainAssemblyLoadInformation;
                default:
                    return base.GetPropertyValue(propertyName);
            }
        }

        protected override IWizardControlModel CreateModel()
        {
            // The model is always a plain UpgradeProjectWizardOptionsViewModel.
            return new UpgradeProjectWizardOptionsViewModel();
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            this.Model.WizardContext = (WizardContextUIComponentsBase)context;
            // A missing project list, or one of another type, becomes an empty list, so the model
            // never gets null.
            this.Model.Projects = GetValue<IList<IProjectWrapUIComponents>>(allPropertyValues, "SelectedProjectsList") ?? new List<IProjectWrapUIComponents>();

            this.toolboxMainAssemblyLoadInformation = this.GetToolboxMainAssemblyLoadInformation(allPropertyValues);
            var dteVersion = GetValue<string>(allPropertyValues, "DteVersion");
            // Because of the short circuit, the presence check runs only when there is a load
            // information; dteVersion may still be null here.
            this.Model.ShouldShowToolbox = !string.IsNullOrEmpty(this.toolboxMainAssemblyLoadInformation)
                && !this.ToolBoxItemsArePresent(this.toolboxMainAssemblyLoadInformation, dteVersion);
            // The toolbox update starts checked whenever it is offered.
            this.Model.ShouldUpdateToolbox = this.Model.ShouldShowToolbox;
        }

        /// <summary>
        /// Subclasses tell whether the toolbox already holds this build's items for the given
        /// Visual Studio version.
        /// </summary>
        protected abstract bool ToolBoxItemsArePresent(string mainLoadInformation, string dteVersion);

        protected abstract CompositeFilter<DistributionToken> CreateFilter(Version targetFrameworkVersion);

        /// <summary>
        /// Finds the build of the chosen release for the toolbox's framework; null when the
        /// toolbox is not to be touched.
        /// </summary>
        private string GetToolboxMainAssemblyLoadInformation(IPropertyDataDictionary allPropertyValues)
        {
            var targetFramework = GetValue<Version>(allPropertyValues, TargetFrameworkConstants.ToolBoxTargetFrameworkVersionKey);
            var distribution = GetValue<DistributionTokenContainer>(allPropertyValues, "SelectedDistribution");
            // A missing version, the EmptyTargetFrameworkVersion marker, or no chosen release all
            // leave the toolbox untouched; Version equality compares values.
            if (targetFramework == null || targetFramework == TargetFrameworkConstants.EmptyTargetFrameworkVersion || distribution == null)
            {
                return null;
            }

            // The subclass's filter keeps the release's builds that fit the framework. The first
            // one left is used, and an empty result gives null.
            var token = this.CreateFilter(targetFramework).GetFilteredItems(distribution.DistributionTokens).FirstOrDefault();
            return token == null ? null : token.GetLoadInformation();
        }

        private static T GetValue<T>(IPropertyDataDictionary allPropertyValues, string key) where T : class
        {
            // A missing key or a value of another type yields null rather than throwing.
            return allPropertyValues.ContainsKey(key) ? allPropertyValues[key].Value as T : null;
        }
    }
}
