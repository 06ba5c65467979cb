namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// How a long operation ended.
    /// </summary>
    public enum OperationResult
    {
        Successful,
        Cancelled,
        Failed
    }
}
