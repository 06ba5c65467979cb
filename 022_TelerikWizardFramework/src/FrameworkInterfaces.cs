using System;
using System.Collections.Generic;

using Telerik.WizardFramework.Navigation;
using Telerik.WizardFramework.UI;

namespace Telerik.WizardFramework
{
    /// <summary>
    /// The result of a data collection run by a wizard.
    /// </summary>
    /// <remarks>
    /// Succeeded and Success are other names of Successful; Cancel is another name of Cancelled.
    /// </remarks>
    public enum DataCollectionResult
    {
        Failed,
        Successful,
        Cancelled,
        Succeeded = Successful,
        Success = Successful,
        Cancel = Cancelled
    }

    /// <summary>
    /// Creates the page shown for a page definition.
    /// </summary>
    public delegate IWizardPage PageCreator(IWizardPageDef definition);

    /// <summary>
    /// A collection of named values gathered by the wizard pages.
    /// </summary>
    public interface IPropertyDataDictionary : IDictionary<string, PropertyData>
    {
    }

    /// <summary>
    /// An object that keeps its event handlers in an <see cref="System.ComponentModel.EventHandlerList"/>.
    /// </summary>
    public interface IEventRaiser
    {
        System.ComponentModel.EventHandlerList Events { get; }
    }

    /// <summary>
    /// A data collection dialog.
    /// </summary>
    public interface IWizard
    {
        DataCollectionResult CollectData();
    }

    /// <summary>
    /// The context a wizard runs in; actions receive it.
    /// </summary>
    public interface IWizardContext
    {
    }

    /// <summary>
    /// An item of a wizard: a page or a group of items.
    /// </summary>
    public interface IWizardItemDef
    {
        IWizardItemContainer Container { get; set; }

        ICondition VisibilityCondition { get; }
    }

    /// <summary>
    /// A group of wizard items.
    /// </summary>
    public interface IWizardItemContainer : IWizardItemDef, IList<IWizardItemDef>
    {
    }

    /// <summary>
    /// The definition of a wizard page.
    /// </summary>
    public interface IWizardPageDef : IWizardItemDef
    {
        string Title { get; }

        string Description { get; }

        string ErrorString { get; }

        bool IsDataValid { get; set; }

        IList<IActionDef> Actions { get; }

        void Init(IPropertyDataDictionary gatheredData);
    }

    /// <summary>
    /// An action that runs when the wizard has collected its data.
    /// </summary>
    public interface IAction
    {
        void Execute(IWizardContext wizardContext, IPropertyDataDictionary arguments);
    }

    /// <summary>
    /// A value that an action takes from the collected data: Name is its key there, PropertyName its key in the
    /// action's arguments.
    /// </summary>
    public interface IArgument
    {
        string Name { get; }

        string PropertyName { get; }
    }

    /// <summary>
    /// The definition of an action of a page: the action, its input and the conditions it runs under.
    /// </summary>
    public interface IActionDef
    {
        IAction Action { get; }

        IList<IArgument> Input { get; }

        bool ContinueOnError { get; }

        IList<ICondition> ExecuteConditions { get; }
    }

    /// <summary>
    /// Holds the pages created for page definitions.
    /// </summary>
    public interface IPageRepository
    {
        IWizardPage GetPage(IWizardPageDef definition);
    }

    /// <summary>
    /// The flow of a wizard: its position, the data gathered and whether it may move.
    /// </summary>
    public interface IDispatcher
    {
        IWizardPageDef CurrentPage { get; }

        bool CheckIfLastPage(IPropertyDataDictionary currentPageData);

        IPropertyDataDictionary GetAllGatheredData();

        bool CanMoveNext(IPropertyDataDictionary currentPageData);

        bool CanMoveBack();

        void MoveNext(IPropertyDataDictionary currentPageData);

        void MoveBack();
    }

    /// <summary>
    /// A page of a wizard.
    /// </summary>
    public interface IWizardPage
    {
        event EventHandler InformationGatheringReady;

        event EventHandler ValidStateChanged;

        event EventHandler BusyStateChanged;

        event EventHandler StateChanged;

        IPageUI UI { get; }

        bool IsValid { get; }

        bool IsBusy { get; }

        string ErrorString { get; }

        IPropertyDataDictionary GetData();

        StopProcessingResult StopProcessing(bool force);

        void PostAddToControls();
    }

    /// <summary>
    /// The window of a wizard.
    /// </summary>
    public interface IWizardUI
    {
        event EventHandler Back;

        event EventHandler Next;

        event EventHandler Cancel;

        event EventHandler Finish;

        void Show();

        void Close();

        void SetPage(IWizardPage wizardPage);

        void SetHelp(string message, string title);

        void ShowError(string message);

        void UpdateNavigation(bool showBackButton, bool canMoveBack, NavigationPaneDisplayMode displayMode);
    }
}
