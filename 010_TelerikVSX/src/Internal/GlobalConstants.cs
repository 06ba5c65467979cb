namespace Telerik.VSX.Internal
{
    /// <summary>
    /// Base of the products' global constants; the products' classes add their own.
    /// </summary>
    internal class GlobalConstants
    {
    }
}
