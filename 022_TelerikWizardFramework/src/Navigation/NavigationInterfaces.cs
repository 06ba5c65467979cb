namespace Telerik.WizardFramework.Navigation
{
    /// <summary>
    /// A condition on the data collected so far.
    /// </summary>
    public interface ICondition
    {
        bool Check(IPropertyDataDictionary collectedData);
    }

    /// <summary>
    /// Walks the visible pages of a wizard.
    /// </summary>
    public interface INavigator
    {
        IWizardPageDef CurrentPage { get; }

        bool IsOnFirstPage { get; }

        bool CheckIfLastPage(IPropertyDataDictionary collectedData);

        void MoveNext(IPropertyDataDictionary collectedData);

        void MoveBack();
    }
}
