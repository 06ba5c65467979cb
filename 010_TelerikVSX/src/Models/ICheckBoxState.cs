namespace Telerik.VSX.Models
{
    /// <summary>
    /// Tells whether a checkbox can be used, and why not when it cannot.
    /// </summary>
    public interface ICheckBoxState
    {
        bool IsEnabled();

        string GetDisabledText();
    }
}
