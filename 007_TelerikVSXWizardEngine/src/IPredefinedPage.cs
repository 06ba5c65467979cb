using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// The page shown for a page written in code.
    /// </summary>
    public interface IPredefinedPage : IWizardPage
    {
    }

    /// <summary>
    /// The page shown for a page written in code, reading and writing the page set's common storage.
    /// </summary>
    /// <typeparam name="TDataStorage">The type of the common storage.</typeparam>
    public interface IPredefinedPage<TDataStorage> : IPredefinedPage
        where TDataStorage : IPageSetDataStorage
    {
        void SetStorage(TDataStorage storage);
    }

    /// <summary>
    /// A page written in code, with its typed storage and page.
    /// </summary>
    public interface IPredefinedPageDef<TDataStorage, TUI> : IPredefinedPageDef
        where TDataStorage : IPageSetDataStorage
        where TUI : IPredefinedPage<TDataStorage>
    {
        new TDataStorage CommonStorage { get; }

        new TUI UI { get; }

        void InitStorage(TDataStorage commonStorage);
    }
}
