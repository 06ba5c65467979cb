namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Shows messages to the user.
    /// </summary>
    public interface IMessenger
    {
        void ShowWarning(string message);
    }
}
