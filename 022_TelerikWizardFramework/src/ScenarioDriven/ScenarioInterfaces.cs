using System.Collections.Generic;

namespace Telerik.WizardFramework.ScenarioDriven
{
    /// <summary>
    /// A scenario: a wizard, the data it starts with and where it lives.
    /// </summary>
    public interface IScenarioDef
    {
        string Name { get; }

        string Description { get; }

        string HelpLink { get; }

        string BaseFolderPath { get; }

        string ScenarioPath { get; }

        IWizardDef Wizard { get; }

        IList<IPredefinedDataDef> PredefinedData { get; }
    }

    /// <summary>
    /// The wizard of a scenario: its pages and page groups.
    /// </summary>
    public interface IWizardDef
    {
        IList<IWizardItemDef> Pages { get; }
    }

    /// <summary>
    /// A value that a scenario defines before any page is shown.
    /// </summary>
    public interface IPredefinedDataDef
    {
        string Key { get; }

        PropertyData PropertyData { get; }
    }

    /// <summary>
    /// A folder of scenarios.
    /// </summary>
    public interface IScenarioFolder
    {
        string Name { get; }

        IList<IScenarioFolder> SubFolders { get; }

        IList<IScenarioDef> Scenarios { get; }
    }

    /// <summary>
    /// Marks the view models of wizard controls.
    /// </summary>
    public interface IWizardControlModel
    {
    }

    /// <summary>
    /// Marks the views of wizard controls.
    /// </summary>
    public interface IWizardControlUI
    {
    }
}
