/*
 * Toolbox wizard base: it fixes the title and header text, points the scenario lookup at the
 * ConfigureToolBox folder, and adds the latest toolbox assembly load info, supplied by a subclass,
 * to the wizard's predefined data.
 */
using System;
using Telerik.VSX.Internal.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.ProjectConfiguration;
using Telerik.WizardFramework;

namespace Telerik.VSX.WizardFramework
{
    /// <summary>
    /// Generic Toolbox Configurator, based on WizardStyleBase
    /// </summary>
    internal abstract class ToolboxConfiguratorBase : WizardStyleBase
    {
        protected const string ToolboxWizardHeader = "Configure Toolbox";
        protected const string ToolboxWizardTitle = "Toolbox Configuration Wizard";

        protected abstract string GetLatestToolboxAssemblyLoadInfo();

        /// <summary>
        /// The title and header constants are passed in the base's title-then-header order.
        /// </summary>
        public ToolboxConfiguratorBase(IServiceProvider serviceProvider, WizardContext context, string wizardIcon, string wizardBackground)
            : base(serviceProvider, context, ToolboxWizardTitle, ToolboxWizardHeader, wizardIcon, wizardBackground)
        {

        }

        protected override ProjectManagementScenarioPath GetScenarioPath(ConfigurationBase configuration)
        {
            return configuration.ProjectManagementFolders.ConfigureToolBox;
        }

        /// <summary>
        /// Starts from the base dictionary so its entries are kept, then adds the subclass value
        /// under LatestToolboxAssemblyLoadInfo; that value is queried on each call.
        /// </summary>
        protected override PropertyDataDictionary PopulatePredefinedData()
        {
            PropertyDataDictionary data = base.PopulatePredefinedData();

            data.Add("LatestToolboxAssemblyLoadInfo", PropertyData.Create<string>(GetLatestToolboxAssemblyLoadInfo()));

            return data;
        }
    }
}
