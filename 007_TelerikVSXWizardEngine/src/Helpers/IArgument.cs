namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// An argument remap entry: the value collected under Name is handed on under PropertyName.
    /// </summary>
    public interface IArgument
    {
        string Name { get; }

        string PropertyName { get; }
    }
}
