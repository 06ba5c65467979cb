namespace Telerik.VSX.WizardEngine.Helpers
{
    /// <summary>
    /// The kind of a wizard log entry.
    /// </summary>
    public enum LogItemType
    {
        Info,
        Success,
        Warning,
        Error
    }
}
