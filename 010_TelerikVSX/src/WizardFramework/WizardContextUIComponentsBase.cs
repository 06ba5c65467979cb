/*
 * Abstract wizard context that lazily builds and caches four objects. Configuration and product
 * info come from subclass factories, while distribution info and metadata are read from XML files
 * in the configuration's install folder. Each getter fills its field on first access; a null
 * result is not cached, so the factory runs again on the next read. Reading either distribution
 * file first creates the configuration, because the path comes from InstallFolderPath. Logging
 * uses a T4TemplateBasedLogService built over DTE.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.Helpers;
using System;
using Telerik.WizardFramework;
using Telerik.VSX.DistributionListing.Serialization;

namespace Telerik.VSX.WizardFramework
{
    public abstract class WizardContextUIComponentsBase : WizardContext, IWizardContextUIComponentsBase
    {
        private ConfigurationBase configuration;
        private ProductInfo productInfo;

        private DistributionInfo distributionInfo;

        private DistributionMetadata distributionMetadata;

        public WizardContextUIComponentsBase(IProjectWrap project, IServiceProvider serviceProvider)
            : base(project, serviceProvider)
        {
        }

        /// <summary>
        /// Same as above, but also forwards a target framework version to the base context.
        /// </summary>
        public WizardContextUIComponentsBase(IProjectWrap project, IServiceProvider serviceProvider, Version targetFramework)
            : base(project, serviceProvider, targetFramework)
        {
        }

        public override ProductInfo ProductInfo
        {
            get
            {
                if (this.productInfo == null)
                {
                    this.productInfo = this.GetProductInfo();
                }
                return this.productInfo;
            }
        }

        public virtual ConfigurationBase Configuration
        {
            get
            {
                if (this.configuration == null)
                {
                    this.configuration = this.CreateConfiguration();
                }
                return this.configuration;
            }
        }

        public virtual DistributionInfo DistributionInfo
        {
            get
            {
                if (this.distributionInfo == null)
                {
                    this.distributionInfo = this.GetDistributionInfo();
                }
                return this.distributionInfo;
            }
        }

        public virtual DistributionMetadata DistributionMetadata
        {
            get
            {
                if (this.distributionMetadata == null)
                {
                    this.distributionMetadata = this.GetDistributionMetadata();
                }
                return this.distributionMetadata;
            }
        }

        protected abstract ConfigurationBase CreateConfiguration();
        protected abstract ProductInfo GetProductInfo();

        /// <summary>
        /// Overrides the base log service factory and passes this context's DTE object.
        /// </summary>
        protected override LogService CreateLogService()
        {
            return new Helpers.T4TemplateBasedLogService(this.DTE);
        }

        protected virtual DistributionInfo GetDistributionInfo()
        {
            // For example, InstallFolderPath X gives X\Configuration\DistributionInfo.xml; the
            // backslash in the literal is a Windows path separator.
            string filePath = Path.Combine(this.Configuration.InstallFolderPath, @"Configuration\DistributionInfo.xml");
            // File.Exists returns false both for a missing file and when the path cannot be
            // checked, and both cases fall back to DistributionInfo.Empty rather than null.
            if (File.Exists(filePath))
            {
                return DistributionInfo.DeserializeFromXml(filePath);
            }
            else
            {
                return DistributionInfo.Empty;
            }
        }

        /// <summary>
        /// Mirrors GetDistributionInfo for DistributionMetadata.xml, falling back to
        /// DistributionMetadata.Empty.
        /// </summary>
        protected virtual DistributionMetadata GetDistributionMetadata()
        {
            string filePath = Path.Combine(this.Configuration.InstallFolderPath, @"Configuration\DistributionMetadata.xml");
            if (File.Exists(filePath))
            {
                return DistributionMetadata.DeserializeFromXml(filePath);
            }
            else
            {
                return DistributionMetadata.Empty;
            }
        }
    }
}
