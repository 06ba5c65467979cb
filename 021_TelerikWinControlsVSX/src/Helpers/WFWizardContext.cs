/*
 * Supplies the shared wizard context with the WinForms configuration and product description. The
 * constructors only pass through to the base, with an optional target framework.
 */
using System;
using Telerik.VSX.DistributionListing.Serialization;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardFramework;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.WinControls.VSX.Configuration;

namespace Telerik.WinControls.VSX.Helpers
{
    /// <summary>
    /// Provides wrapping of common project settings
    /// </summary>
    internal class WFWizardContext : WizardContextUIComponentsBase
    {
        public WFWizardContext(IProjectWrap project, IServiceProvider serviceProvider)
            : base(project, serviceProvider)
        {
        }

        public WFWizardContext(IProjectWrap project, IServiceProvider serviceProvider, Version targetFramework)
            : base(project, serviceProvider, targetFramework)
        {
        }

        /// <summary>
        /// Creates a new common project settings
        /// </summary>
        protected override Telerik.VSX.ConfigurationBase CreateConfiguration()
        {
            // A new WFConfiguration is returned on each call; the base class decides when and how
            // often to call this.
            var configuration = new WFConfiguration();

            return configuration;
        }

        protected override ProductInfo GetProductInfo()
        {
            // Returns the shared WFProductInfo instance, so every context reports the same
            // product.
            ProductInfo result = WFProductInfo.Get();
            return result;
        }
    }
}
