/*
 * Supplies the shared data for a toolbox wizard page: a lazily created distribution chooser, a
 * version label for the latest main assembly, and a configuration URL looked up by product code.
 * The chooser's PropertyChanged is wired to a virtual handler that does nothing here, so
 * subclasses react to distribution changes by overriding it.
 */
using System;
using System.ComponentModel;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.ViewModels;
using Telerik.VSX.WizardEngine;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.Wizards.ViewModels
{
    abstract class ToolboxWizardViewModel : ViewModelBase, IWizardControlModel
    {
        private readonly ToolboxConfigureUrlRepository toolboxConfigureUrlRepository;
        private DistributionChooserToolboxViewModel distributionChooserViewModel;
        private string latestMainAssemblyVersion;

        public ToolboxWizardViewModel()
        {
            this.toolboxConfigureUrlRepository = new ToolboxConfigureUrlRepository();
        }

        public virtual WizardContext WizardContext { get; set; }

        public string LatestMainAssemblyLoadInfo { get; set; }

        public string LatestMainAssemblyVersion
        {
            get
            {
                // Only a non-empty result is cached. With empty load info the empty string is
                // recomputed on each read, while a later change to LatestMainAssemblyLoadInfo does
                // not refresh a cached label.
                if (string.IsNullOrEmpty(this.latestMainAssemblyVersion))
                {
                    this.latestMainAssemblyVersion = this.GetFormattedVersion();
                }

                return this.latestMainAssemblyVersion;
            }
        }

        public DistributionChooserToolboxViewModel DistributionChooserViewModel
        {
            get
            {
                if (this.distributionChooserViewModel == null)
                {
                    this.distributionChooserViewModel = this.CreateDistributionChooserToolboxViewModel();
                    this.distributionChooserViewModel.PropertyChanged += this.OnCurrentDistributionPropertyChanged;
                }

                return this.distributionChooserViewModel;
            }
        }
        
        /// <summary>
        /// Looked up on every read; requires WizardContext and its ProductInfo to be set.
        /// </summary>
        public string ToolboxConfigureUrl
        {
            get
            {
                return this.toolboxConfigureUrlRepository.GetUrl(this.WizardContext.ProductInfo.ProductCode);
            }
        }

        protected virtual void OnCurrentDistributionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected abstract DistributionChooserToolboxViewModel CreateDistributionChooserToolboxViewModel();
       
        protected virtual string GetFormattedVersion()
        {
            if (string.IsNullOrEmpty(this.LatestMainAssemblyLoadInfo))
            {
                return string.Empty;
            }

            AssemblyWrap assemblyWrap = new AssemblyWrap(this.LatestMainAssemblyLoadInfo);
            string version = string.Format("v. {0}", assemblyWrap.AssemblyName.Version);
            if (assemblyWrap.Trial)
            {
                version = string.Format("{0} Trial", version);
            }

            return version;
        }        
    }
}
