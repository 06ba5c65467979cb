using System;

using Telerik.WizardFramework.ScenarioDriven;

namespace Telerik.WizardFramework.UI
{
    /// <summary>
    /// How the navigation pane shows its buttons: Next on a page that has pages after it, Finish on the last one.
    /// </summary>
    /// <remarks>
    /// PageSet is another name of Next and LastPage another name of Finish: the wizard sets one name and the
    /// navigation panes read the other.
    /// </remarks>
    public enum NavigationPaneDisplayMode
    {
        Next,
        Finish,
        PageSet = Next,
        LastPage = Finish
    }

    /// <summary>
    /// The user interface of a page.
    /// </summary>
    public interface IPageUI
    {
        /// <summary>
        /// The WPF element or Windows Forms control that shows the page.
        /// </summary>
        object AsRealUIObject { get; }
    }

    /// <summary>
    /// The user interface of a wizard page.
    /// </summary>
    public interface IWizardPageUI : IPageUI
    {
    }

    /// <summary>
    /// A wizard page with a typed user interface.
    /// </summary>
    public interface IWizardPage<TUI> : IWizardPage
        where TUI : IWizardPageUI
    {
        new TUI UI { get; }
    }

    /// <summary>
    /// The user interface of a scenario page.
    /// </summary>
    public interface IScenarioPageUI : IWizardPageUI
    {
        bool Visible { get; set; }

        void SetTitle(string title);
    }

    /// <summary>
    /// A page of a scenario-driven wizard, initialized each time it is shown moving forward.
    /// </summary>
    public interface IScenarioWizardPage : IWizardPage
    {
        void Init(IWizardPageDef pageDefinition, IWizardContext wizardContext, IPropertyDataDictionary allGatheredData);
    }

    /// <summary>
    /// The user interface of the page that lets the user pick a scenario.
    /// </summary>
    public interface IScenarioSelectorPageUI : IWizardPageUI
    {
        event EventHandler SelectedScenarioChanged;

        event EventHandler ProceedRequested;

        IScenarioDef SelectedScenario { get; }

        void PopulateScenarios(IScenarioFolder root);

        void SelectScenario(SelectedScenario selectedScenario);
    }
}
