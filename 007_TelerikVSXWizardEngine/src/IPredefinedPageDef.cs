using Telerik.WizardFramework;

namespace Telerik.VSX.WizardEngine
{
    /// <summary>
    /// A page created with code rather than described in a scenario file; its pages share the page
    /// set's common storage.
    /// </summary>
    public interface IPredefinedPageDef : IWizardPageDef
    {
        new string Title { get; set; }

        new string Description { get; set; }

        IPageSetDataStorage CommonStorage { get; }

        IPredefinedPage UI { get; }

        void InitStorage(IPageSetDataStorage commonStorage);

        void CreateUI();
    }
}
