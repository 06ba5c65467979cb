using System;
using System.Collections.Generic;
using System.Reflection;
using Telerik.VSX.ProjectConfiguration;
using Telerik.VSX.ProjectManagement;
using Telerik.VSX.WizardEngine;
using Telerik.VSX.WizardEngine.Configuration;
using Telerik.VSX.WizardEngine.ScenarioManagement;
using Telerik.WizardFramework;
using Telerik.WizardFramework.ScenarioDriven;
using Telerik.WizardFramework.UI;

namespace Tests.Wizards
{
    /// <summary>
    /// What each page of a scenario hands on, by page name: the data its WPF page would collect.
    /// </summary>
    public class Answers : Dictionary<string, IPropertyDataDictionary>
    {
    }

    /// <summary>The UI of a page that is never shown.</summary>
    internal class PageUI : IScenarioPageUI
    {
        public object AsRealUIObject => this;
        public bool Visible { get; set; }
        public void SetTitle(string title) { }
    }

    /// <summary>
    /// A page of the scenario that hands on the answers given for it (none when the test gives none).
    /// </summary>
    internal class AnswerPage : ScenarioPageController<PageUI>
    {
        private readonly Answers answers;

        public AnswerPage(Answers answers)
        {
            this.answers = answers;
            this.IsValid = true;
        }

        public string Name => ((PageInfo)this.PageDefinition).Name;

        protected override PageUI CreateUI() => new PageUI();

        public override StopProcessingResult StopProcessing(bool force) => StopProcessingResult.OK;

        public override IPropertyDataDictionary GetData()
        {
            IPropertyDataDictionary data;
            return this.answers.TryGetValue(this.Name, out data) ? data : new PropertyDataDictionary();
        }
    }

    /// <summary>A wizard window whose user clicks Next up to the last page, then Finish.</summary>
    internal class ClickThroughUI : ScriptedWizardUI
    {
        public ClickThroughUI()
        {
            this.PageName = page => ((AnswerPage)page).Name;
        }
    }

    /// <summary>The project configurator the wizards run, with answering pages in place of the WPF ones.</summary>
    internal class AnsweringConfigurator : ProjectConfigurator
    {
        private readonly Answers answers;

        public AnsweringConfigurator(ProjectConfigurationType options, Answers answers)
            : base(options)
        {
            this.answers = answers;
        }

        protected override IWizardPage CreatePage(IWizardPageDef definition) => new AnswerPage(this.answers);
    }

    /// <summary>The scenario executor of the wizards that run one without a project configurator.</summary>
    internal class AnsweringExecutor : ScenarioDefinitionExecutor
    {
        private readonly Answers answers;

        public AnsweringExecutor(IScenarioDef scenario, WizardContext context, IWizardUI ui, IPropertyDataDictionary preWizardData, Answers answers)
            : base(scenario, context, ui, preWizardData)
        {
            this.answers = answers;
        }

        protected override IWizardPage CreatePage(IWizardPageDef definition) => new AnswerPage(this.answers);
    }

    internal static class Selectors
    {
        /// <summary>
        /// The options a type selector builds for a wizard (its scenario and the data it gathers before
        /// the wizard), with the clicking window in place of the WPF one, which Mono can't show.
        /// </summary>
        public static ProjectConfigurationType Options(ProjectConfigurationTypeSelectorBase selector, WizardContext context, ProjectManagementScenarioPath scenarioPath, string preWizardDataMethod, params object[] arguments)
        {
            var scenario = (IScenarioDef)Invoke(selector, "GetScenario", scenarioPath);
            var preWizardData = (IPropertyDataDictionary)Invoke(selector, preWizardDataMethod, arguments);
            return new ProjectConfigurationType
            {
                Scenario = scenario,
                WizardForm = new ClickThroughUI(),
                PreWizardData = preWizardData,
                WizardContext = context,
            };
        }

        private static object Invoke(object target, string method, params object[] arguments)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    try
                    {
                        return info.Invoke(target, arguments);
                    }
                    catch (TargetInvocationException ex)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }
    }
}
