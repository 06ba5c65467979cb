/*
 * Builds the wizard setups that configure a project for one document-processing library. Each
 * public method names the assemblies that library needs as a single semicolon-separated string. It
 * merges that string into a freshly built set of common pre-wizard data and wraps the result, with
 * the ConfigureDpl scenario and a wizard form, into a ProjectConfigurationType. The common data
 * holds the main assembly's load string, the DTE version, whether the distribution is redirected,
 * and the assembly paths of themes the project already references. Every call reads the project
 * and context again and shares no state between calls except the context.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.ThemeModels;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.UI;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.WinControls.VSX.ProjectConfigurators
{
    internal class DplConfigurationTypeSelector : ProjectConfigurationTypeSelectorBase
    {
        /// <summary>
        /// Gives access to the project, DTE, configuration folders and distribution info. The same
        /// context object is also handed on as the wizard's context.
        /// </summary>
        private readonly WFDplWizardContext context;

        public DplConfigurationTypeSelector(WFDplWizardContext context)
        {
            this.context = context;
        }

        public ProjectConfigurationType SpreadProcessingConfiguration()
        {
            // The list is stored as one string with a trailing semicolon and is not split here.
            var preWizardData = this.GetDplPreWizardData("Telerik.Windows.Documents.Core;Telerik.Windows.Documents.Spreadsheet;Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;Telerik.Windows.Documents.Fixed;Telerik.Windows.Documents.Spreadsheet.FormatProviders.Pdf;Telerik.Windows.Zip;");
            return this.ProjectConfiguration(preWizardData);
        }

        public ProjectConfigurationType SpreadStreamProcessingConfiguration()
        {
            var preWizardData = this.GetDplPreWizardData("Telerik.Documents.SpreadsheetStreaming;Telerik.Windows.Zip;");
            return this.ProjectConfiguration(preWizardData);
        }

        public ProjectConfigurationType WordProcessingConfiguration()
        {
            var iPropertyDataDictionary = this.GetDplPreWizardData("Telerik.Windows.Documents.Core;Telerik.Windows.Documents.Flow;Telerik.Windows.Zip;Telerik.Windows.Documents.Flow.FormatProviders.Pdf;Telerik.Windows.Documents.Fixed;");
            return this.ProjectConfiguration(iPropertyDataDictionary);
        }

        public ProjectConfigurationType PdfProcessingConfiguration()
        {
            var iPropertyDataDictionary = this.GetDplPreWizardData("Telerik.Windows.Documents.Core;Telerik.Windows.Documents.Fixed;Telerik.Windows.Zip;");
            return this.ProjectConfiguration(iPropertyDataDictionary);
        }

        private ProjectConfigurationType ProjectConfiguration(IPropertyDataDictionary preWizardData)
        {
            // The scenario is looked up again on each call. Its HelpLink is passed to the wizard
            // form, so the scenario must be resolved before the form is built.
            IScenarioDef scenarioDef = this.GetScenario(this.context.Configuration.ProjectManagementFolders.ConfigureDpl);
            var dplProjectConfigurationType = new ProjectConfigurationType()
            {
                Scenario = scenarioDef,
                WizardForm = WizardForm.Create("Project Configuration Wizard", "Configure Document Processing Libraries", ProjectResources.ConfigureProject, ProjectResources.WizardFormBackground, scenarioDef.HelpLink, "RCWF"),
                PreWizardData = preWizardData,
                WizardContext = this.context
            };
            return dplProjectConfigurationType;
        }

        private IPropertyDataDictionary GetDplPreWizardData(string requiredAssemblies)
        {
            IPropertyDataDictionary preWizardData = this.GetConfigureProjectPreWizardData();
            // Assigning by key overwrites any earlier value, so each library's list replaces
            // whatever the common data held under this key.
            preWizardData["RequiredDistributionReferences"] = PropertyData.Create(requiredAssemblies);
            return preWizardData;
        }

        private IPropertyDataDictionary GetConfigureProjectPreWizardData()
        {
            var preWizardData = new PropertyDataDictionary();

            var redirectionHelper = new DistributionRedirectionHelper(this.context.Project);
            // The load string is taken from the redirection helper, so it reflects the
            // distribution redirection, if any.
            var loadInformation = redirectionHelper.GetMainAssemblyLoadInfo();

            var mainAssemblyWrap = new AssemblyWrap(loadInformation);
            // The architecture suffix is added only for assemblies that AssemblyWrap reports as
            // .NET. Other load strings are kept as they are.
            if (mainAssemblyWrap.Type == AssemblyWrapType.Net)
            {
                string architecture = ", processorArchitecture=MSIL";

                // This check keeps the suffix from being doubled. A string that already ends in ",
                // processorArchitecture=MSIL" is left alone, and any other string gets the suffix
                // appended once.
                if (!loadInformation.EndsWith(architecture))
                {
                    loadInformation = string.Format("{0}{1}", loadInformation, architecture);
                }
            }

            preWizardData["MainAssemblyLoadInformation"] = PropertyData.Create(loadInformation);
            preWizardData["DteVersion"] = PropertyData.Create(this.context.DTE.Version);
            preWizardData["ShouldAddDistributionToSolution"] = PropertyData.Create(redirectionHelper.IsDistributionRedirected);

            // The adjusted string, not the raw one, is used for the theme lookup, so the lookup
            // sees the same value that is stored above.
            List<string> selectedAssemblies = this.GetSelectedThemeAssemblies(loadInformation);

            preWizardData["SelectedAssemblyReferences"] = PropertyData.Create(selectedAssemblies);

            return preWizardData;
        }

        private List<string> GetSelectedThemeAssemblies(string mainAssemblyLoadInformation)
        {
            var assemblies = new List<string>();
            var themeLister = new WFThemeLister();
            var themeExtractor = new WFThemeExtractor();
            var themes = themeExtractor.GetReferencedThemesNames(this.context.Project);

            // If the project references no themes, the installed themes are never listed and an
            // empty list is returned.
            if (themes.Count() > 0)
            {
                var installedAssemblyThemes = themeLister.GetAssemblyThemes(mainAssemblyLoadInformation, this.context.DistributionInfo).ToList();
                // Installed themes are matched by Title against the referenced names, and their
                // assembly paths are collected. Each installed theme whose title matches adds its
                // own path.
                var selectedThemeAssemblies = installedAssemblyThemes.Where(dt => themes.Contains(dt.Title)).Select(dt => dt.AssemblyPath);
                assemblies.AddRange(selectedThemeAssemblies);
            }

            return assemblies;
        }
    }
}
