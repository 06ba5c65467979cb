/*
 * Abstract wizard control that warns when the new target framework offers a distribution version
 * newer than every distribution for the current page's framework. InitModel reads both framework
 * revisions from the property dictionary. It then calls CheckExistsHigherVersionOfHigherFramework,
 * which compares the distributions found by a lazily created searcher after each set is filtered
 * per framework by the subclass's CreateDistributionFilter. The outcome goes into the model, and
 * InitUI shows the subclass's WarningMessage only when the model's flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Filtering;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.Controls;
using Telerik.VSX.WizardEngine.Controls.UI;
using Telerik.VSX.Controls.Models;
using Telerik.VSX.Controls.UI;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Controls
{
    internal abstract class TargetFrameworkChecker : WizardControl<TargetFrameworkCheckerModel, ITargetFrameworkCheckerUI>
    {
        private const string CurrentPageTargetFrameworkPropertyName = "CurrentPageTargetFramework";
        private const string NewTargetFrameworkPropertyName = "NewTargetFramework";
        private const string NewTargetFrameworkAsStringPropertyName = "NewTargetFrameworkAsString";
        private DistributionSearcher distributionSearcher;

        public TargetFrameworkChecker(FieldInfo fieldInfo)
            : base(fieldInfo)
        {
            // Marks the control valid from construction; nothing in this class changes that state.
            SetValidState(true);
        }

        protected DistributionSearcher DistributionSearcher
        {
            get
            {
                // The searcher is created on first access and cached, so the subclass factory runs
                // at most once per control instance.
                if (this.distributionSearcher == null)
                {
                    this.distributionSearcher = this.CreateDistributionSearcher();
                }

                return this.distributionSearcher;
            }
        }

        protected Version NewVersion { get; private set; }
        protected string NewTargetFrameworkAsString { get; private set; }

        protected abstract string WarningMessage { get; }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlModel CreateModel()
        {
            return new TargetFrameworkCheckerModel();
        }

        protected override Telerik.WizardFramework.ScenarioDriven.IWizardControlUI CreateUI()
        {
            return new TargetFrameworkCheckerUI();
        }

        protected override void InitModel(IPropertyDataDictionary allPropertyValues, WizardContext context)
        {
            // A null property Value throws NullReferenceException here, before the model is
            // filled.
            this.Model.CurrentPageTargetFramwork =
                TargetFrameworkVersionConverter.FromRevision(
                    allPropertyValues[CurrentPageTargetFrameworkPropertyName].Value.ToString());
            this.Model.NewTargetFramwork =
                TargetFrameworkVersionConverter.FromRevision(allPropertyValues[NewTargetFrameworkPropertyName].Value.ToString());

            Version newerVersionOfHigherFramework;
            if (this.CheckExistsHigherVersionOfHigherFramework(out newerVersionOfHigherFramework))
            {
                this.NewVersion = newerVersionOfHigherFramework;
                // This property is read only in the warning branch, so its value is needed only
                // when a warning will be shown.
                this.NewTargetFrameworkAsString = (string)allPropertyValues[NewTargetFrameworkAsStringPropertyName].Value;
                this.Model.ShouldShowWarning = true;
                // WarningMessage is read after NewVersion and NewTargetFrameworkAsString are set,
                // so an override can build its text from them.
                this.Model.Warning = this.WarningMessage;
            }
            else
            {
                // On this path NewVersion and NewTargetFrameworkAsString keep their earlier
                // values, which are null on a first initialization.
                this.Model.ShouldShowWarning = false;
            }
        }

        protected override void InitUI()
        {
            if (this.Model.ShouldShowWarning)
            {
                this.UI.ShowWarning(this.Model.Warning);
            }
        }

        /// <summary>
        /// With no new-framework distributions, the result is false. With no current ones, it is
        /// the highest new version and true. Otherwise it is the highest new version strictly above
        /// every current version. For example, current {2.0, 3.0} and new {2.5, 3.5, 4.0} yield 4.0
        /// and true, while new {3.0} yields null and false.
        /// </summary>
        protected virtual bool CheckExistsHigherVersionOfHigherFramework(out Version newerVersionOfHigherFramework)
        {
            newerVersionOfHigherFramework = null;
            IList<DistributionToken> allDistributions = this.DistributionSearcher.GetDistributions();
            IList<DistributionToken> currentTargetFrameworkDistributions =
                this.GetCurrentTargetFrameworkDistributions(allDistributions);
            IList<DistributionToken> newTargetFrameworkDistributions = this.GetNewTargetFrameworkDistributions(allDistributions);

            if (newTargetFrameworkDistributions.Count == 0)
            {
                return false;
            }
            else if (currentTargetFrameworkDistributions.Count == 0)
            {
                // Max is safe here because the count check above guarantees at least one item.
                newerVersionOfHigherFramework = newTargetFrameworkDistributions.Max((d) => d.Version);
                return true;
            }
            else
            {
                foreach (var distribution in newTargetFrameworkDistributions)
                {
                    // A new version qualifies only if it exceeds every current version; equal
                    // versions do not count.
                    if (currentTargetFrameworkDistributions.All((cdt) => cdt.Version < distribution.Version))
                    {
                        if (newerVersionOfHigherFramework == null || newerVersionOfHigherFramework < distribution.Version)
                        {
                            newerVersionOfHigherFramework = distribution.Version;
                        }
                    }
                }
                if (newerVersionOfHigherFramework != null && newerVersionOfHigherFramework > currentTargetFrameworkDistributions.Max((d) => d.Version))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same abstract filter factory as the new-framework lookup, with the current
        /// page's version.
        /// </summary>
        protected virtual IList<DistributionToken> GetCurrentTargetFrameworkDistributions(IList<DistributionToken> allDistributions)
        {
            CompositeFilter<DistributionToken> filter = this.CreateDistributionFilter(this.Model.CurrentPageTargetFramwork);
            IList<DistributionToken> result = filter.GetFilteredItems(allDistributions);
            return result;
        }

        protected virtual IList<DistributionToken> GetNewTargetFrameworkDistributions(IList<DistributionToken> allDistributions)
        {
            CompositeFilter<DistributionToken> filter = this.CreateDistributionFilter(this.Model.NewTargetFramwork);
            IList<DistributionToken> result = filter.GetFilteredItems(allDistributions);
            return result;
        }

        protected abstract DistributionSearcher CreateDistributionSearcher();

        protected abstract CompositeFilter<DistributionToken> CreateDistributionFilter(Version targetFramework);
    }
}
