/*
 * Maps the numeric command ids the package passes in to the WinForms jobs behind them. These jobs
 * are: opening the New Project dialog on the suite's application template, the convert, configure,
 * upgrade and document-processing wizards of the project configuration, the scenario wizard, the
 * style builder and the toolbox configurator. The scenario wizard and the style builder both find
 * the first selected project through ProjectWrapFactory before they start.
 */
using System;
using System.Diagnostics;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Helpers;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WinControls.VSX.ProjectConfigurators;
using Telerik.WinControls.VSX.TemplateProcessing;
using Telerik.WizardFramework;

namespace Telerik.WinControls.VSX.VSPackage
{
    /// <summary>
    /// Sends each WinForms menu command to the job it starts. The document-processing menu itself
    /// starts nothing: its four commands do.
    /// </summary>
    internal class WinCommandExecutor : ICommandExecutor
    {
        /// <summary>
        /// The category and the template the New Project dialog opens with.
        /// </summary>
        private const string NewProjectTemplateCategory = GlobalConstants.RadControlsForWinFormsProductName;
        private const string NewProjectTemplateName = GlobalConstants.RadControlsForWinFormsProductName + " Application";

        /// <summary>
        /// Passed to the dialog helper, the project lookup and the toolbox configurator, which
        /// reach Visual Studio services through it.
        /// </summary>
        private readonly IServiceProvider serviceProvider;
        /// <summary>
        /// All convert, configure, upgrade and document-processing wizards start through this
        /// object; the other jobs do not use it.
        /// </summary>
        private readonly StreamlinedProjectConfiguration projectConfiguration;

        /// <summary>
        /// The package passes itself as the service provider, along with a
        /// StreamlinedProjectConfiguration created just for this executor.
        /// </summary>
        public WinCommandExecutor(IServiceProvider serviceProvider, StreamlinedProjectConfiguration projectConfiguration)
        {
            this.serviceProvider = serviceProvider;
            this.projectConfiguration = projectConfiguration;
        }

        public void Execute(uint commandId)
        {
            // An id that matches no case does nothing, including any uint the enum does not
            // define, since the cast is not checked.
            switch ((CommandIds)commandId)
            {
                case CommandIds.CreateNewMain:
                    VSTemplateDialogHelper.SelectProjectTemplate(this.serviceProvider, NewProjectTemplateCategory, NewProjectTemplateName);
                    break;
                // Each Main and Context pair reaches the same call, so which menu the command came
                // from changes nothing.
                case CommandIds.ConvertMain:
                case CommandIds.ConvertContext:
                    this.projectConfiguration.StartConvertWizard();
                    break;
                case CommandIds.ConfigureMain:
                case CommandIds.ConfigureContext:
                    this.projectConfiguration.StartConfigureWizard();
                    break;
                case CommandIds.UpgradeMain:
                case CommandIds.UpgradeContext:
                    this.projectConfiguration.StartUpgradeWizard();
                    break;
                case CommandIds.CreateScenarioMain:
                case CommandIds.CreateScenarioContext:
                    this.StartScenarioWizard();
                    break;
                case CommandIds.LaunchStyleBuilder:
                    this.LaunchStyleBuilder();
                    break;
                case CommandIds.ConfigureSpreadProcessing:
                    this.projectConfiguration.StartSpreadProcessingConfigurationWizard();
                    break;
                case CommandIds.ConfigureSpreadStreamProcessing:
                    this.projectConfiguration.StartSpreadStreamProcessingConfigurationWizard();
                    break;
                case CommandIds.ConfigureWordProcessing:
                    this.projectConfiguration.StartWordProcessingConfigurationWizard();
                    break;
                case CommandIds.ConfigurePdfProcessing:
                    this.projectConfiguration.StartPdfProcessingConfigurationWizard();
                    break;
                case CommandIds.ConfigureToolbox:
                    // A new configurator is created for each command, and nothing here keeps it
                    // once Launch returns.
                    new WFToolboxConfigurator(this.serviceProvider).Launch();
                    break;
            }
        }

        /// <summary>
        /// The scenario wizard of the first selected project, with nothing preselected.
        /// </summary>
        private void StartScenarioWizard()
        {
            var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.serviceProvider);
            var scenarioManager = new WFScenarioManager(new WFWizardContext(projectWrap, this.serviceProvider));
            scenarioManager.Start(new PropertyDataDictionary(), null);
        }

        /// <summary>
        /// Starts the style builder of the distribution the first selected project references; the
        /// command is shown only when there is one.
        /// </summary>
        private void LaunchStyleBuilder()
        {
            var projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(this.serviceProvider);
            // With no selected project, or one with no style builder path, the path is null and
            // the method does nothing.
            var styleBuilderPath = projectWrap == null ? null : projectWrap.StyleBuilderPath;
            if (!string.IsNullOrEmpty(styleBuilderPath))
            {
                // Process.Start launches the path and returns without waiting for the tool to
                // exit.
                Process.Start(styleBuilderPath);
            }
        }
    }
}
