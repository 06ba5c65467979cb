namespace Telerik.VSX.Internal
{
    /// <summary>
    /// Base of the global constants of each product; it holds none of its own.
    /// </summary>
    public class GlobalConstants
    {
    }
}
