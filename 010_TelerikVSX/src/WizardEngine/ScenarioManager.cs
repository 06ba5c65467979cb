/*
 * Runs a scenario wizard. Start has a collector made by the subclass gather the user's choices,
 * and returns quietly when the collector yields nothing. Otherwise it records template usage,
 * merges the actions from the subclass hook, the chosen template and the wizard pages into one
 * list, and executes that list through ActionManager. The protected helpers serve subclasses
 * before the wizard opens. They check that the Solution Explorer selection belongs to the project,
 * find a usable main assembly and turn each failure into a user message, and ask whether the
 * project may be converted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.VSX.ErrorReporting;
using Telerik.VSX.Exceptions;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.Tracking;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.WizardFramework;
using Telerik.WizardFramework.Navigation;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// Handles the execution of a scenario.
    /// </summary>
    public abstract class ScenarioManager
    {
        protected const string ErrorMessageTitle = "Unable to launch scenario wizard";
        protected const string ScenarioManagerTitle = "Scenario Wizard";
        protected const string ScenarioManagerHeader = "Select Scenario";
        const string ProjectItemNotInProjectMessage = "Scenario wizard not available. The selected folder is not part of the project.";
        const string NoDistributionsInstalledErrorMessageFormat = "Unable to add Telerik Item because {0} is not detected on the machine.";
        /// <summary>
        /// {0} is the context text and {1} the inner message, placed on separate lines.
        /// </summary>
        protected static readonly string GeneralExceptionMessageFormat = "{0}" + Environment.NewLine + "Original message: {1}";
        const string ItemTemplateConvertTitle = "Not a Telerik enabled project";

        readonly string itemTemplateConvertMessage = "Your project will be Telerik enabled at the end of the wizard." +
                                               Environment.NewLine + "Do you wish to continue?";

        private readonly MessageBoxHelper messageBoxHelper;
        private readonly WizardContext wizardContext;

        protected MessageBoxHelper MessageBoxHelper
        {
            get { return this.messageBoxHelper; }
        }

        public ScenarioManager(WizardContext wizardContext)
        {
            this.wizardContext = wizardContext;
            this.messageBoxHelper = new MessageBoxHelper();
        }

        public void Start(IPropertyDataDictionary defaultData, SelectedScenario selectedTemplate)
        {
            var wizardDataCollector = CreateControlTemplateWizardDataCollector();
            var collectedData = wizardDataCollector.CollectData(defaultData, selectedTemplate);

            // A null result ends the run before any tracking or action takes place.
            if (collectedData == null)
                return;

            // The language comes from the collected "Language" property or else from the project;
            // the version comes from the main assembly load information and is empty when that is
            // absent.
            var scenarioLanguage = GetScenarioLanguage(collectedData.Properties);
            string productVersion = GetProductVersion(collectedData.Properties);
            TrackItemTemplate(collectedData.SelectedTemplate.Name, scenarioLanguage, productVersion);

            var actions = GetMergedActions(collectedData);

            // Actions run with the collected properties and the shared wizard context, in
            // merged-list order.
            var actionManager = new ActionManager(actions, collectedData.Properties, this.wizardContext);
            actionManager.ExecActions();
        }

        /// <summary>
        /// Hook that runs first in GetMergedActions, so anything it adds executes before the
        /// template and page actions; the default adds nothing.
        /// </summary>
        protected virtual void PrepareActionsList(List<IActionDef> actionList)
        {

        }

        /// <summary>
        /// Merges the actions from the <see cref="IScenarioManagerCollectedData"/> into a single list.
        /// </summary>
        /// <param name="collectedData"></param>
        /// <returns>Aggregated list of actions.</returns>
        protected virtual IList<IActionDef> GetMergedActions(IScenarioManagerCollectedData collectedData)
        {
            if (collectedData == null)
            {
                throw new ArgumentNullException("collectedData");
            }

            // List order is execution order: hook actions, then the template's custom actions,
            // then the page actions.
            var actionList = new List<IActionDef>();
            PrepareActionsList(actionList);
            var templateActions = collectedData.SelectedTemplate.CustomActions;

            foreach (var action in templateActions)
            {
                actionList.Add(action);
            }

            foreach (var action in collectedData.PageActions)
            {
                actionList.Add(action);
            }
            return actionList;
        }

        /// <summary>
        /// Shows an information message and returns false only when a project item is selected in
        /// Solution Explorer and does not belong to the project; with no item selected the check
        /// passes.
        /// </summary>
        protected bool CheckIsSelectedFolderPartOfProject(EnvDTE80.DTE2 dte, IProjectWrap project)
        {
            var solExplorer = new SolutionExplorerWrap(dte);
            bool isPartOfProject = CheckIsSelectedFolderPartOfProject(solExplorer, project);

            if (!isPartOfProject)
            {
                this.messageBoxHelper.ShowInformation(ProjectItemNotInProjectMessage, ErrorMessageTitle);
            }

            return isPartOfProject;
        }

        private bool CheckIsSelectedFolderPartOfProject(SolutionExplorerWrap solutionExplorer, IProjectWrap project)
        {
            bool isPartOfProject = true;
            if (solutionExplorer.ProjectItemSelected && !solutionExplorer.SelectedProjectItem.ContainedInProject(project))
            {
                isPartOfProject = false;
            }
            return isPartOfProject;
        }

        /// <summary>
        /// Creates a wizard that collects data for this scenario manager.
        /// </summary>
        protected abstract IScenarioWizardDataCollectorBase CreateControlTemplateWizardDataCollector();


        /// <returns>
        /// Retrieves the load information for the latest version of the main distribution assembly
        /// </returns>
        protected abstract string GetLatestDistributionMainAssemblyLoadInfo();


        /// <summary>
        /// Retrieves the main assembly load information. Handles exceptions and returns a value that indicates 
        /// whether the main assembly load information was retrieved successfully
        /// </summary>
        /// <param name="distributionRedirectionHelper"></param>
        /// <param name="mainAssemblyLoadInfo"></param>
        /// <returns></returns>
        protected bool TryGetValidMainAssemblyLoadInfo(DistributionRedirectionHelperBase distributionRedirectionHelper, 
            IProjectWrapUIComponents project,
            out string mainAssemblyLoadInfo)
        {
            // Each known failure of GetMainAssemblyLoadInfo becomes one information message and a
            // false result, with the output left as an empty string; any other exception
            // propagates to the caller.
            bool success = true;
            mainAssemblyLoadInfo = string.Empty;
            try
            {
                mainAssemblyLoadInfo = this.GetMainAssemblyLoadInfo(distributionRedirectionHelper, project);
            }
            catch (NotSupportedTelerikVersionException)
            {
                this.messageBoxHelper.ShowInformation(
                    "The Telerik Scenario template does not support the version used by this project.\nPlease upgrade the project.",
                    ErrorMessageTitle);
                success = false;
            }
            catch (NoTelerikDistributionsInstalledException)
            {
                string noTelerikDistributionsMessage =
                    string.Format(NoDistributionsInstalledErrorMessageFormat, wizardContext.ProductInfo.ProductName);
                this.messageBoxHelper.ShowInformation(noTelerikDistributionsMessage, ErrorMessageTitle);
                success = false;
            }
            catch (SolutionDistributionNotInstalledException)
            {
                this.messageBoxHelper.ShowInformation(
                    "Scenario wizard cannot be launched on the selected project if the selected project's distribution version is not installed on the machine.",
                    ErrorMessageTitle);
                success = false;
            }
            catch (GacDistributionNotSupportedException)
            {
                this.messageBoxHelper.ShowInformation("Your project uses GAC referenced assemblies. \nPlease upgrade your project.",
                    ErrorMessageTitle);
                success = false;
            }

            return success;
        }


        /// <summary>
        /// The first check that fails decides the exception. With no Telerik reference, the latest
        /// installed distribution is used; a valid reference asks the redirection helper, and an
        /// invalid one throws NotSupportedTelerikVersionException. After that, an empty result, a
        /// distribution that is not installed, and load info that is not a path each throw their
        /// own exception.
        /// </summary>
        private string GetMainAssemblyLoadInfo(DistributionRedirectionHelperBase distributionRedirectionHelper, IProjectWrapUIComponents project)
        {
            string mainAssemblyLoadInfo = string.Empty;
            if (!project.HasTelerikReference)
            {
                //if there is no Telerik reference in the project, then the template will add one (the latest one), so a specific version is needed
                mainAssemblyLoadInfo = GetLatestDistributionMainAssemblyLoadInfo();
            }
            else if (project.IsTelerikReferenceValid)
            {
                mainAssemblyLoadInfo = distributionRedirectionHelper.GetMainAssemblyLoadInfo();
            }
            else
            {
                //Telerik reference is not valid and cannot be updated to a supported version
                throw new NotSupportedTelerikVersionException();
            }

            // Empty here means no distribution was found, whichever branch produced the value.
            if (string.IsNullOrEmpty(mainAssemblyLoadInfo))
            {
                throw new NoTelerikDistributionsInstalledException();
            }

            // The helper's installed flag is checked after either branch, including the
            // latest-distribution one.
            if (!distributionRedirectionHelper.IsDistributionInstalled)
            {
                //VSX Template cannot load a file with a custom assembly binding
                //see http://windowsclient.net/wpf/wpf35sp1/problem-wpf-assembly-explorer-add-item-screen-can-cause-microsoft-visual-studio-to-crash.aspx
                throw new SolutionDistributionNotInstalledException();
            }

            // Load info that AssemblyWrap does not treat as a path is rejected with
            // GacDistributionNotSupportedException.
            if (!AssemblyWrap.IsPath(mainAssemblyLoadInfo))
            {
                throw new GacDistributionNotSupportedException();
            }

            return mainAssemblyLoadInfo;
        }

        protected bool AllowProjectConversion()
        {
            // Any result other than DialogResult.No counts as consent to convert.
            var dialogResult = this.messageBoxHelper.ShowYesNoPromptMessage(itemTemplateConvertMessage, ItemTemplateConvertTitle);
            bool userWantsToConvert = true;
            if (dialogResult == DialogResult.No)
            {
                userWantsToConvert = false;
            }
            return userWantsToConvert;
        }

        protected void TrackItemTemplate(string name, string language, string productVersion)
        {
            // The tracker is wrapped so that a failure in it cannot stop Start before the actions
            // run.
            try
            {
                var tracker = new ItemTemplateUsedTracker();
                tracker.TrackTemplate(wizardContext.ProductInfo.ProductCode, productVersion, language, name);
            }
            catch 
            {
                // ignore all tracking errors 
            }
        }


        /// <summary>
        /// The "Language" value is cast to string, so a non-string value throws
        /// InvalidCastException; without that entry the project's language is used.
        /// </summary>
        string GetScenarioLanguage(IPropertyDataDictionary collectedData)
        {
            if (collectedData.ContainsKey("Language"))
            {
                PropertyData languageData = collectedData["Language"];
                string scenarioLanguage = (string)languageData.Value;
                return scenarioLanguage;
            }
            else
                return this.wizardContext.Project.ProjectLanguageAsString;
        }

        protected string GetProductVersion(IPropertyDataDictionary collectedData)
        {
            if (collectedData.ContainsKey("MainAssemblyLoadInformation"))
            {
                PropertyData mainAssemblyLoadInfo = collectedData["MainAssemblyLoadInformation"];
                string mainAssemblyLoadInfoValue = (string)mainAssemblyLoadInfo.Value;

                AssemblyWrap mainAssemblyLoadWrapper = new AssemblyWrap(mainAssemblyLoadInfoValue);
                return mainAssemblyLoadWrapper.AssemblyName.Version.ToString();
            }
            return string.Empty;
        }
    }
}
