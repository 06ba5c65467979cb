/*
 * Subclasses of the wizard framework's configuration, configurator and scenario-manager types that
 * drive wizards from an Answers object instead of a person. AnsweringConfiguration and
 * AnsweringNewProjectConfigurator both hand their project options to an AnsweringConfigurator
 * built with the same Answers. The toolbox configurator routes its scenario through an
 * AnsweringExecutor and a ClickThroughUI. Both UI-exposing configurators let a test inspect the
 * ClickThroughUI after a run, and LatestDistributionScenarioManager publishes the base lookup of
 * the latest main-assembly load info.
 */
using System;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.ProjectConfigurators;
using Telerik.WinControls.VSX.TemplateProcessing;
using Telerik.WizardFramework;
using Telerik.WizardFramework.UI;

namespace Tests.Wizards
{
    /// <summary>
    /// The project wizards' entry points with the answering configurator: the launch the commands
    /// start, from the options on.
    /// </summary>
    internal class AnsweringConfiguration : Telerik.WinControls.VSX.ProjectConfigurators.StreamlinedProjectConfiguration
    {
        /// <summary>
        /// Every AnsweringConfigurator this configuration creates receives this same instance.
        /// </summary>
        private readonly Answers answers;

        public AnsweringConfiguration(IServiceProvider serviceProvider, Answers answers)
            : base(serviceProvider)
        {
            this.answers = answers;
        }

        /// <summary>As the Start methods launch: configure and the document-processing wizards check first.</summary>
        public void Launch(ProjectConfigurationType options, bool checkPrerequisites)
        {
            // With the check requested, the prerequisite test goes to LaunchWizard as a third
            // delegate; otherwise the two-argument overload runs without it.
            if (checkPrerequisites)
            {
                this.LaunchWizard(options, this.PrepareWizard, () => this.CheckConfigurationWizardPrerequisites(options));
            }
            else
            {
                this.LaunchWizard(options, this.PrepareWizard);
            }
        }

        protected override ProjectConfigurator CreateProjectConfigurator(ProjectConfigurationType options)
        {
            // The base class calls this to get its configurator, so the answering pages replace
            // the interactive ones.
            return new AnsweringConfigurator(options, this.answers);
        }
    }

    /// <summary>The project template wizard's configurator, over the new-project options with answering pages.</summary>
    internal class AnsweringNewProjectConfigurator : NewProjectConfigurator
    {
        private readonly IServiceProvider serviceProvider;
        private readonly Version targetFramework;
        private readonly Answers answers;

        public AnsweringNewProjectConfigurator(IServiceProvider serviceProvider, Version targetFramework, Answers answers)
            : base(serviceProvider, targetFramework, new PropertyDataDictionary())
        {
            this.serviceProvider = serviceProvider;
            this.targetFramework = targetFramework;
            this.answers = answers;
        }

        /// <summary>
        /// Stays null until GetProjectConfigurator runs, so reading Shown earlier throws a
        /// NullReferenceException.
        /// </summary>
        public ClickThroughUI UI { get; private set; }

        public System.Collections.Generic.List<string> Shown => this.UI.Shown;

        protected override ProjectConfigurator GetProjectConfigurator()
        {
            // A fresh context is built from the stored provider and framework version rather than
            // from base-class state, with null as its first argument.
            var context = new WFWizardContext(null, this.serviceProvider, this.targetFramework);
            var selector = new ProjectConfigurationTypeSelector(context);
            var options = Selectors.Options(selector, context, context.Configuration.ProjectManagementFolders.NewProject, "GetNewProjectPreWizardData", new PropertyDataDictionary());
            // The cast requires Selectors.Options to have produced a ClickThroughUI form; any
            // other form type throws InvalidCastException.
            this.UI = (ClickThroughUI)options.WizardForm;
            return new AnsweringConfigurator(options, this.answers);
        }
    }

    /// <summary>The toolbox command's configurator with the clicking window and answering pages.</summary>
    internal class AnsweringToolboxConfigurator : WFToolboxConfigurator
    {
        private readonly Answers answers;

        public AnsweringToolboxConfigurator(IServiceProvider serviceProvider, Answers answers)
            : base(serviceProvider)
        {
            this.answers = answers;
        }

        /// <summary>
        /// Created once per configurator, so every form request shares this window and whatever it
        /// records.
        /// </summary>
        public ClickThroughUI UI { get; } = new ClickThroughUI();

        /// <summary>
        /// Title, header, icon and background are ignored; the shared click-through window is
        /// always returned.
        /// </summary>
        protected override IWizardUI CreateWizardForm(string title, string header, string icon, string background)
        {
            return this.UI;
        }

        protected override ScenarioDefinitionExecutor CreateScenarioDefinitionExecutor()
        {
            // Nulls are passed because CreateWizardForm ignores its arguments and yields the
            // shared UI.
            return new AnsweringExecutor(this.Scenario, this.Context, this.CreateWizardForm(null, null, null, null), this.PopulatePredefinedData(), this.answers);
        }
    }

    /// <summary>The item templates' scenario manager, for the main assembly it picks for a project without the suite.</summary>
    internal class LatestDistributionScenarioManager : WFScenarioManager
    {
        public LatestDistributionScenarioManager(Telerik.VSX.WizardFramework.WizardContextUIComponentsBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Nothing is cached; each read calls the base lookup again.
        /// </summary>
        public string LatestMainAssemblyLoadInfo => this.GetLatestDistributionMainAssemblyLoadInfo();
    }
}
