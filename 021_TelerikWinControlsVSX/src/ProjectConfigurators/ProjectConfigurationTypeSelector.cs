/*
 * Builds the option bundles that start the configure, convert, upgrade and new-project wizards.
 * Each public builder takes its scenario from the matching project-management folder. It then
 * creates a wizard form with that scenario's help link and fills a pre-wizard property dictionary,
 * whose entries the wizard reads by key. The constructor creates the context, a project searcher
 * over the context's solution and a distribution helper once, and all four builders share them.
 */
using EnvDTE;
using Telerik.VSX.Helpers;
using Telerik.VSX.Internal;
using Telerik.VSX.Internal.Assembly;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.WizardEngine.UI;
using Telerik.VSX.WizardFramework;
using Telerik.WinControls.VSX.Helpers;
using Telerik.WizardFramework;

namespace Telerik.WinControls.VSX.ProjectConfigurators
{
    using System;
    
    internal class ProjectConfigurationTypeSelector : ProjectConfigurationTypeSelectorBase
    {
        private readonly WFWizardContext context;
        private readonly ProjectSearcher projectSearcher;
        /// <summary>
        /// Adds the solution-distribution entries to the pre-wizard data for the upgrade, convert
        /// and new-project builders; the configure builder does not use it.
        /// </summary>
        private readonly AddDistributionToSolutionHelperBase addDistributionToSolutionHelper;

        public ProjectConfigurationTypeSelector(WFWizardContext context)
        {
            this.context = context;
            this.projectSearcher = new ProjectSearcher(context.DTE.Solution);
            this.addDistributionToSolutionHelper = new AddDistributionToSolutionHelper(context);
        }

        /// <summary>
        /// Every form this class creates gets the scenario's help link and the same "RCWF"
        /// argument. Only the title, header and icon differ between the builders.
        /// </summary>
        public ProjectConfigurationType ProjectConfiguration()
        {
            var scenario = GetScenario(this.context.Configuration.ProjectManagementFolders.Configure);

            return new ProjectConfigurationType
                {
                    Scenario = scenario,
                    WizardForm = WizardForm.Create("Project Configuration Wizard", 
                                                   "Configure Project",
                                                   Telerik.VSX.Internal.ProjectManagement.ProjectResources.ConfigureProject,
                                                   Telerik.VSX.Internal.ProjectManagement.ProjectResources.WizardFormBackground,
                                                   scenario.HelpLink,
                                                   "RCWF"),
                    PreWizardData = GetConfigureProjectPreWizardData(),
                    WizardContext = this.context
                };
        }

        public ProjectConfigurationType ProjectConversion()
        {
            // The pre-wizard data is computed while the options are built, so the solution
            // directory it records is the one current at this call.
            var scenario = GetScenario(this.context.Configuration.ProjectManagementFolders.Convert);

            return new ProjectConfigurationType
            {
                Scenario = scenario,
                WizardForm = WizardForm.Create("Convert Project Wizard", "Convert Project", 
                                               Telerik.VSX.Internal.ProjectManagement.ProjectResources.ConvertProject,
                                               Telerik.VSX.Internal.ProjectManagement.ProjectResources.WizardFormBackground,
                                               scenario.HelpLink, "RCWF"),
                PreWizardData = this.GetConvertProjectPreWizardData(),
                WizardContext = this.context
            };
        }

        /// <summary>
        /// Overload with no extra pre-wizard data; it forwards null to the merge step.
        /// </summary>
        public ProjectConfigurationType ProjectUpgrade()
        {
            return ProjectUpgrade(null);
        }

        public ProjectConfigurationType ProjectUpgrade(IPropertyDataDictionary additionalPreWizardData)
        {
            var scenario = GetScenario(this.context.Configuration.ProjectManagementFolders.Upgrade);
            var prewizardData = GetProjectUpgradePreWizardData();
            // Caller entries are merged in only after every computed upgrade key has been set.
            Dispatcher.MergePropertyData(prewizardData, additionalPreWizardData);
            return new ProjectConfigurationType
                   {
                       Scenario = scenario,
                       WizardForm =
                           WizardForm.Create("Upgrade Project Wizard", "Upgrade Project",
                                             Telerik.VSX.Internal.ProjectManagement.ProjectResources.UpgradeProject,
                                             Telerik.VSX.Internal.ProjectManagement.ProjectResources.WizardFormBackground,
                                             scenario.HelpLink, "RCWF"),
                       PreWizardData = prewizardData,                       
                       WizardContext = this.context
                   };
        }

        /// <summary>
        /// additionalPreWizardData must not be null, because GetNewProjectPreWizardData enumerates
        /// it directly.
        /// </summary>
        public ProjectConfigurationType NewProject(IPropertyDataDictionary additionalPreWizardData)
        {
            var scenario = GetScenario(this.context.Configuration.ProjectManagementFolders.NewProject);

            return new ProjectConfigurationType
            {
                Scenario = scenario,
                WizardForm = WizardForm.Create("Create New Project Wizard", "Create New Project",
                                               Telerik.VSX.Internal.ProjectManagement.ProjectResources.NewProject,
                                               Telerik.VSX.Internal.ProjectManagement.ProjectResources.WizardFormBackground,
                                               scenario.HelpLink, "RCWF"),
                PreWizardData = GetNewProjectPreWizardData(additionalPreWizardData),
                WizardContext = this.context
            };
        }

        /// <summary>
        /// Resolves the main assembly load string through the redirection helper. It records that
        /// string, the DTE version, the redirection state under ShouldAddDistributionToSolution,
        /// and the DPI manifest choice read from a project global property.
        /// </summary>
        private IPropertyDataDictionary GetConfigureProjectPreWizardData()
        {
            var prewizardData = new PropertyDataDictionary();
            var redirectionHelper = new DistributionRedirectionHelper(this.context.Project);
            var mainAssembyLoadInformation = redirectionHelper.GetMainAssemblyLoadInfo();
            var assemblyWrap = new AssemblyWrap(mainAssembyLoadInformation);
            var mainAssemblyType = assemblyWrap.Type;
            // For a .NET assembly the load string must name the MSIL processor architecture. For
            // example, "Telerik.WinControls, Culture=neutral" gains ",
            // processorArchitecture=MSIL", while a string already ending with that suffix is left
            // unchanged.
            if (mainAssemblyType == AssemblyWrapType.NetAssembly)
            {
                var processorArchitectureValue = ", processorArchitecture=MSIL";
                if (!mainAssembyLoadInformation.EndsWith(processorArchitectureValue))
                {
                    mainAssembyLoadInformation = string.Format("{0}{1}", mainAssembyLoadInformation, processorArchitectureValue);
                }                    
            }

            prewizardData["MainAssemblyLoadInformation"] = PropertyData.Create(mainAssembyLoadInformation);
            prewizardData["DteVersion"] = PropertyData.Create(this.context.DTE.Version);
            prewizardData["ShouldAddDistributionToSolution"] = PropertyData.Create(redirectionHelper.IsDistributionRedirected);

            var shouldAddDPIScalingOption = this.context.Project.GetProjectGlobalProperty("ShouldAddDPIScalingManifest");
            // A missing or empty property means false. Any other text goes to bool.Parse, which
            // accepts "true" or "false" in any case with surrounding spaces and throws
            // FormatException for anything else.
            var addDPIScalingOption = !string.IsNullOrEmpty(shouldAddDPIScalingOption) && bool.Parse(shouldAddDPIScalingOption);

            prewizardData["ShouldAddDPIScalingManifest"] = PropertyData.Create(addDPIScalingOption);
            return prewizardData;
        }

        /// <summary>
        /// Works out which framework pages to show and which framework the toolbox should be
        /// refreshed with, from the target frameworks the project searcher finds in the solution.
        /// The flags are stored as the strings "True" or "False".
        /// </summary>
        private IPropertyDataDictionary GetProjectUpgradePreWizardData()
        {
            var prewizardData = new PropertyDataDictionary();
            
            prewizardData["DteVersion"] = PropertyData.Create(this.context.DTE.Version);

            // The 2.0 page covers projects on 2.0 or 3.5; the 4.0 page covers projects on 4.0 or
            // the maximum supported version.
            var projectsWithNet20Version = projectSearcher.CheckIfProjectsExist(new[] { TargetFrameworkConstants.Net20Version, TargetFrameworkConstants.Net35Version });
            prewizardData["ShouldShowNet20Page"] = PropertyData.Create(projectsWithNet20Version.ToString());

            var projectsWithNet40Version = projectSearcher.CheckIfProjectsExist(new[] { TargetFrameworkConstants.Net40Version, TargetFrameworkConstants.NetMaximumSupportedVersion });
            prewizardData["ShouldShowNet40Page"] = PropertyData.Create(projectsWithNet40Version.ToString());

            // This empty default stays in place when both version families are found or when
            // neither is.
            prewizardData["ToolBoxTargetFrameworkVersion"] = PropertyData.Create(TargetFrameworkConstants.EmptyTargetFrameworkVersion);

            // The two toolbox flags exclude each other, so at most one of them overrides the
            // framework. With only 2.0 or 3.5 projects, the toolbox framework becomes 2.0. With
            // only 4.0-or-later projects, it becomes 4.0. With both families or neither, both
            // flags are "False", ShouldUpdateToolBox is "False" and UseValidationPage is "True".
            var shouldUpdateToolBoxWithNet20 = projectsWithNet20Version && !projectsWithNet40Version;
            prewizardData["ShouldUpdateToolBoxWithNet20"] = PropertyData.Create(shouldUpdateToolBoxWithNet20.ToString());
            if (shouldUpdateToolBoxWithNet20)
            {
                prewizardData["ToolBoxTargetFrameworkVersion"] = PropertyData.Create(TargetFrameworkConstants.Net20Version);
            }

            var shouldUpdateToolBoxWithNet40 = !projectsWithNet20Version && projectsWithNet40Version;
            prewizardData["ShouldUpdateToolBoxWithNet40"] = PropertyData.Create(shouldUpdateToolBoxWithNet40.ToString());
            if (shouldUpdateToolBoxWithNet40)
            {
                prewizardData["ToolBoxTargetFrameworkVersion"] = PropertyData.Create(TargetFrameworkConstants.Net40Version);
            }

            var shouldUpdateToolBox = shouldUpdateToolBoxWithNet20 || shouldUpdateToolBoxWithNet40;
            prewizardData["ShouldUpdateToolBox"] = PropertyData.Create(shouldUpdateToolBox.ToString());
            prewizardData["UseValidationPage"] = PropertyData.Create((!shouldUpdateToolBox).ToString());

            // Wizard pages read the framework version constants under these fixed keys.
            prewizardData["Net20TargetFramework"] = PropertyData.Create(TargetFrameworkConstants.Net20Version);
            prewizardData["Net35TargetFramework"] = PropertyData.Create(TargetFrameworkConstants.Net35Version);
            prewizardData["Net40TargetFramework"] = PropertyData.Create(TargetFrameworkConstants.Net40Version);
            prewizardData["Net45TargetFramework"] = PropertyData.Create(TargetFrameworkConstants.Net45Version);
            prewizardData["NetMaximumTargetFramework"] = PropertyData.Create(TargetFrameworkConstants.NetMaximumSupportedVersion);

            // The helper adds its solution-distribution entries for the solution directory; the
            // convert builder passes the same arguments.
            this.addDistributionToSolutionHelper.UpdatePrewizardData(prewizardData, context.GetSolutionDirectory(), 160, "SuppressSolutionDistributionReason");
            // The upgrade log names the product.
            prewizardData["ProductName"] = PropertyData.Create(this.context.ProductInfo.ProductName);

            return prewizardData;
        }

        /// <summary>
        /// Adds the solution-distribution entries, asks for the design assemblies to be added to
        /// the GAC, and records the log folder and the product name.
        /// </summary>
        private IPropertyDataDictionary GetConvertProjectPreWizardData()
        {
            var prewizardData = new PropertyDataDictionary();

            this.addDistributionToSolutionHelper.UpdatePrewizardData(prewizardData, context.GetSolutionDirectory(), 160, "SuppressSolutionDistributionReason");
            prewizardData["ShouldAddDesignAssembliesToGAC"] = PropertyData.Create(true);
            // The conversion log is written beside the solution.
            prewizardData["LogTargetFolder"] = PropertyData.Create(context.GetSolutionDirectory());
            prewizardData["ProductName"] = PropertyData.Create(this.context.ProductInfo.ProductName);

            return prewizardData;
        }

        /// <summary>
        /// Copies every caller entry into a new dictionary, so the caller's dictionary gains no
        /// keys. It then adds an empty SelectedAssemblyReferences list and the helper's
        /// distribution entries through the parameterless overload.
        /// </summary>
        private IPropertyDataDictionary GetNewProjectPreWizardData(IPropertyDataDictionary additionalPreWizardData)
        {
            IPropertyDataDictionary prewizardData = new PropertyDataDictionary();

            foreach (var item in additionalPreWizardData)
            {
                prewizardData.Add(item.Key, item.Value);
            }

            prewizardData["SelectedAssemblyReferences"] = PropertyData.Create<System.Collections.Generic.IList<string>>(new System.Collections.Generic.List<string>());
            this.addDistributionToSolutionHelper.UpdatePrewizardData(prewizardData);

            return prewizardData;
        }
    }
}
