/*
 * Entry points that start the WinForms project wizards and the four document processing library
 * configuration wizards. Each Start method builds a new selector around the first selected project
 * and asks it for options. It passes those options to LaunchWizard with PrepareWizard as the
 * preparation step. The configure and library wizards also pass a prerequisite check. The service
 * provider given to the constructor is the class's only state, and every launch reuses it.
 */
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.WizardEngine.Helpers;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;

namespace Telerik.WinControls.VSX.ProjectConfigurators
{
    using System;

    using Telerik.VSX.WizardEngine.UI;

    internal class StreamlinedProjectConfiguration : Telerik.VSX.ProjectManagement.StreamlinedProjectConfiguration
    {
        private readonly IServiceProvider serviceProvider;       

        public StreamlinedProjectConfiguration(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;            
        }

        /// <summary>
        /// Convert and upgrade launches pass no prerequisite check, unlike the configure wizard and
        /// the library wizards.
        /// </summary>
        public void StartConvertWizard()
        {
            var options = this.GetProjectConfigurationTypeSelector().ProjectConversion();
            LaunchWizard(options, this.PrepareWizard);
        }

        public void StartConfigureWizard()
        {
            var options = this.GetProjectConfigurationTypeSelector().ProjectConfiguration();
            // The check is deferred as a lambda over the same options object that the wizard
            // receives.
            LaunchWizard(options, this.PrepareWizard, () => this.CheckConfigurationWizardPrerequisites(options));
        }

        public void StartSpreadProcessingConfigurationWizard()
        {
            var options = this.GetDplConfigurationTypeSelector().SpreadProcessingConfiguration();
            LaunchWizard(options, this.PrepareWizard, () => this.CheckConfigurationWizardPrerequisites(options));
        }

        public void StartSpreadStreamProcessingConfigurationWizard()
        {
            var options = this.GetDplConfigurationTypeSelector().SpreadStreamProcessingConfiguration();
            LaunchWizard(options, this.PrepareWizard, () => this.CheckConfigurationWizardPrerequisites(options));
        }

        public void StartWordProcessingConfigurationWizard()
        {
            var options = this.GetDplConfigurationTypeSelector().WordProcessingConfiguration();
            LaunchWizard(options, this.PrepareWizard, () => this.CheckConfigurationWizardPrerequisites(options));
        }

        public void StartPdfProcessingConfigurationWizard()
        {
            var options = this.GetDplConfigurationTypeSelector().PdfProcessingConfiguration();
            LaunchWizard(options, this.PrepareWizard, () => this.CheckConfigurationWizardPrerequisites(options));
        }

        /// <summary>
        /// Overload for callers that bring extra pre-wizard entries; the selector merges them into
        /// the computed upgrade data.
        /// </summary>
        public void StartUpgradeWizard(IPropertyDataDictionary preWizardData)
        {
            var options = GetProjectConfigurationTypeSelector().ProjectUpgrade(preWizardData);
            LaunchWizard(options, PrepareWizard);
        }

        public override void StartUpgradeWizard()
        {
            var options = GetProjectConfigurationTypeSelector().ProjectUpgrade();
            LaunchWizard(options, PrepareWizard);
        }

        /// <summary>
        /// Registers this assembly's controls with the resolver and resets the log service of the
        /// options' context before the wizard runs.
        /// </summary>
        public void PrepareWizard(ProjectConfigurationType options)
        {
            WFControlResolverPopulator.PopulateControlResolver();
            options.WizardContext.LogService.Reset();
        }

        /// <summary>
        /// The configuration wizard counts as supported only when the redirection helper finds the
        /// distribution installed for the context's project.
        /// </summary>
        protected override bool CheckConfigurationWizardSupported(IAdvancedWizardContext context)
        {
            var redirectionHelper = new DistributionRedirectionHelper(context.Project);
            var isDistributionInstalled = redirectionHelper.IsDistributionInstalled;
            return isDistributionInstalled;
        }

        protected override ProjectConfigurator CreateProjectConfigurator(ProjectConfigurationType options)
        {
            return new ProjectConfigurator(options);
        }

        /// <summary>
        /// Builds a new wizard context on every call, around whichever project is first selected at
        /// that moment.
        /// </summary>
        private ProjectConfigurationTypeSelector GetProjectConfigurationTypeSelector()
        {
            var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.serviceProvider);
            var context = new WFWizardContext(projectWrap, this.serviceProvider);
            return new ProjectConfigurationTypeSelector(context);
        }

        /// <summary>
        /// Does the same as the method above but uses the document processing library context for
        /// the shared DPL selector.
        /// </summary>
        private DplConfigurationTypeSelector GetDplConfigurationTypeSelector()
        {
            var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.serviceProvider);
            var context = new WFDplWizardContext(projectWrap, this.serviceProvider);
            return new DplConfigurationTypeSelector(context);
        }
    }
}
