/*
 * Adapts the general discontinuous configuration flow for new WinForms projects. The base class
 * asks it for a project wrap and for a configurator. The configurator is built from a new wizard
 * context and from new-project settings that carry the extra pre-wizard data passed to the
 * constructor.
 */
using System;
using EnvDTE;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectManagement;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;

namespace Telerik.WinControls.VSX.ProjectConfigurators
{
    internal class NewProjectConfigurator : DiscontinuousProjectConfiguration
    {
        private readonly IServiceProvider serviceProvider;
        private readonly Version targetFramework;
        private readonly IPropertyDataDictionary additionalPreWizardData;

        public NewProjectConfigurator(IServiceProvider serviceProvider, Version targetFramework, IPropertyDataDictionary additionalPreWizardData)
        {
            this.serviceProvider = serviceProvider;
            this.targetFramework = targetFramework;
            this.additionalPreWizardData = additionalPreWizardData;

            // The control resolver is populated as the object is built, before any configurator
            // can be requested.
            WFControlResolverPopulator.PopulateControlResolver();
        }

        protected override IProjectWrap GetProjectWrap(Project project)
        {
            return ProjectWrapFactory.Instance.GetForProject(project);
        }

        protected override ProjectConfigurator GetProjectConfigurator()
        {
            // A new context is built from the stored service provider and target framework on each
            // call, and null is passed as its first argument.
            var context = new WFWizardContext(null, this.serviceProvider, this.targetFramework);
            var selector = new ProjectConfigurationTypeSelector(context);
            // The extra pre-wizard data given to the constructor is passed through unchanged to
            // the new-project configuration.
            var configuration = selector.NewProject(this.additionalPreWizardData);
            return new ProjectConfigurator(configuration);
        }
    }
}
