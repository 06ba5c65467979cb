/*
 * Launches a scenario-driven item template wizard for the project selected in Solution Explorer.
 * Launch finds that project and checks that the selected folder belongs to it. It then gets the
 * main assembly load information through the base class, looks up the scenario in the configured
 * scenarios folder, builds the wizard parameters and passes everything to a
 * ScenarioDefinitionExecutor. Any exception on this path is rethrown as a ScenarioManagerException
 * that names the category, template, item name and DTE version. The overrides give the base class
 * a data collector and the load information of a distribution that matches the project's target
 * framework.
 */
namespace Telerik.WinControls.VSX.TemplateProcessing
{
    using System;

    using EnvDTE80;

    using Telerik.VSX.Helpers;
    using Telerik.VSX.Internal.ProjectManagement;
    using Telerik.VSX.WizardEngine;
    using Telerik.VSX.WizardEngine.ScenarioManagement;
    using Telerik.VSX.WizardEngine.UI;
    using Telerik.VSX.WizardFramework;
    using Telerik.WinControls.VSX.AssemblyDiscovery;
    using Telerik.WinControls.VSX.Helpers;
    using Telerik.WizardFramework;
    using Telerik.WizardFramework.ScenarioDriven;
    using Telerik.WizardFramework.UI;

    class WFScenarioManager : ScenarioManager
    {
        private const string ScenarioManagerExceptionMessageFormatString = "Scenario wizard not available. The selected item is not in a project: {0}";

        private readonly WizardContextUIComponentsBase wizardContext;

        public WFScenarioManager(WizardContextUIComponentsBase wizardContext)
            : base(wizardContext)
        {
            // The control resolver is populated during construction, so this runs before any call
            // to Launch.
            WFControlResolverPopulator.PopulateControlResolver();
            this.wizardContext = wizardContext;
        }

        public void Launch(IServiceProvider serviceProvider, string itemName, string scenarioPath, string scenarioName)
        {
            // The DTE is fetched outside the try block because the catch block reads its Version
            // when it builds the failure message.
            DTE2 dte = serviceProvider.GetService(typeof(EnvDTE.DTE)) as DTE2;
            try
            {
                ProjectWrap projectWrap = ProjectWrapFactory.Instance.GetForFirstSelectedProject(serviceProvider);
                SolutionExplorerWrap solutionExplorer = new SolutionExplorerWrap(dte);

                // With no selected project, the message includes the selected item's path, or
                // "Unknown". The exception is thrown inside the try block, so the catch block
                // below wraps it again in the general format.
                if (projectWrap == null)
                {
                    var path = this.TryGetSelectedItemFullPath(solutionExplorer);
                    var exceptionMessage = String.Format(ScenarioManagerExceptionMessageFormatString, path);
                    throw new ScenarioManagerException(exceptionMessage);
                }

                // If the selected folder is not part of the project, the method returns quietly
                // and no wizard opens.
                bool isSelectedFolderPartOfProject = base.CheckIsSelectedFolderPartOfProject(dte, projectWrap);
                if (!isSelectedFolderPartOfProject)
                {
                    return;
                }

                DistributionRedirectionHelper distributionRedirectionHelper = new DistributionRedirectionHelper(projectWrap);

                string loadInformation = string.Empty;
                // A failed lookup also ends the launch quietly. On success, loadInformation is
                // passed to the scenario as MainAssemblyLoadInformation.
                bool validMainAssemblyLoadInfo = this.TryGetValidMainAssemblyLoadInfo(
                    distributionRedirectionHelper, projectWrap, out loadInformation);

                if (!validMainAssemblyLoadInfo)
                {
                    return;
                }

                var scenarioFolderPath = this.wizardContext.Configuration.ControlScenariosFolderPath;
                var scenarioFolder = new FileBasedScenarioFolder(scenarioFolderPath);
                var scenario = this.GetScenario(scenarioPath, scenarioName, scenarioFolder);

                // When the project already has a valid Telerik reference, redirection detected by
                // the helper decides the outcome. Otherwise the user's saved setting decides it.
                bool shouldAddDistribution = false;
                if (projectWrap.IsTelerikReferenceValid)
                {
                    shouldAddDistribution = distributionRedirectionHelper.IsDistributionRedirected;
                }
                else
                {
                    shouldAddDistribution = this.wizardContext.Configuration.UserSettings.ShouldAddDistributionToSolution;
                }

                // These named values are handed to the scenario executor. TemplateFolder is the
                // base folder of the resolved scenario, not the configured scenarios root.
                var parameters = new PropertyDataDictionary
                {
                    { "ItemName", PropertyData.Create<string>(itemName) },
                    { "DteVersion", PropertyData.Create<string>(wizardContext.DTE.Version) },
                    { "TemplateFolder", PropertyData.Create<string> (scenario.BaseFolderPath) },
                    { "MainAssemblyLoadInformation", PropertyData.Create<string>(loadInformation) },
                    { "IsDistributionSolutionBased", PropertyData.Create<bool> (shouldAddDistribution) }
                };

                // The product version is derived from the finished parameter set, so this call
                // must come after the dictionary is built.
                var productVersion = this.GetProductVersion(parameters);
                this.TrackItemTemplate(scenario.Name, this.wizardContext.Project.ProjectLanguageAsString, productVersion);

                ScenarioDefinitionExecutor scenarioLauncher = new ScenarioDefinitionExecutor(
                    scenario,
                    this.wizardContext,
                    this.CreateWizardForm(this.wizardContext),
                    parameters);

                scenarioLauncher.ExecuteScenario();
            }
            catch (Exception ex)
            {
                // Argument {0} is the line separator, so each label starts a new line. For
                // example, category "Forms" and template "Grid" produce "Category: Forms", then
                // "Item template: Grid" on the next line.
                string failedActionInfoMessage = string.Format(
                    "Category: {1}{0}Item template: {2}{0}Item name: {3}{0}DTE version: {4}",
                    Environment.NewLine, 
                    scenarioPath,
                    scenarioName,
                    itemName,
                    dte.Version);

                string exceptionMessage = string.Format(
                                    GeneralExceptionMessageFormat,
                                    failedActionInfoMessage,
                                    ex.Message);

                // The caught exception is kept as the inner exception, so its stack trace stays
                // available.
                throw new ScenarioManagerException(exceptionMessage, ex);
            }
        }

        /// <summary>
        /// Builds its own wizard form with the same title and resources as CreateWizardForm, and
        /// binds the collector to the configured scenarios folder.
        /// </summary>
        protected override IScenarioWizardDataCollectorBase CreateControlTemplateWizardDataCollector()
        {
            var wizardForm = WizardForm.Create(
                "Scenario Wizard",
                string.Empty,
                ProjectResources.ProductIcon,
                ProjectResources.WizardFormBackground,
                string.Empty,
                string.Empty);

            var controlTemplateWizardDataCollector = 
                ScenarioWizardDataCollector.Create(this.wizardContext, this.wizardContext.Configuration.ControlScenariosFolderPath, wizardForm);

            return controlTemplateWizardDataCollector;
        }

        /// <summary>
        /// Distributions are filtered by the project's target framework, and the load information
        /// of the first remaining one is returned. If none pass the filter, the result is an empty
        /// string.
        /// </summary>
        protected override string GetLatestDistributionMainAssemblyLoadInfo()
        {
            var wfSearcher = new WFDistributionSearcher();
            Version targetFramework = this.wizardContext.GetTargetFramework();
            var filter = new LatestSupportedAssemblyFilter(targetFramework);
            var filteredDistributions = FilteredDistributionFetcher.GetFilteredDistributions(wfSearcher, filter);

            if (filteredDistributions.Count > 0)
            {
                return filteredDistributions[0].GetLoadInformation();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The returned value is used only in the error message for a missing project. It is
        /// "Unknown" when no item is selected or the item has no full path.
        /// </summary>
        private string TryGetSelectedItemFullPath(SolutionExplorerWrap solutionExplorer)
        {
            if (solutionExplorer.ProjectItemSelected == true && string.IsNullOrEmpty(solutionExplorer.SelectedProjectItem.FullPath) == false)
            {
                return solutionExplorer.SelectedProjectItem.FullPath;
            }
            else
            {
                return "Unknown";
            }
        }

        private IWizardUI CreateWizardForm(WizardContext context)
        {
            var wizardForm = WizardForm.Create(
                "Scenario Wizard",
                string.Empty,
                ProjectResources.ProductIcon,
                ProjectResources.WizardFormBackground,
                string.Empty,
                string.Empty);

            return wizardForm;
        }

        /// <summary>
        /// The navigator resolves the scenario inside the given folder from its category path and
        /// name.
        /// </summary>
        private IScenarioDef GetScenario(string scenarioPath, string scenarioName, IScenarioFolder scenarioFolder)
        {
            var scenarioNavigator = new ScenarioFolderNavigator(scenarioFolder);

            var scenario = scenarioNavigator.GetScenario(scenarioPath, scenarioName);
            return scenario;
        }
    }
}
