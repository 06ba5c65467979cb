namespace Telerik.VSX.Internal
{
    /// <summary>
    /// Base of the products' configuration constants; the products' classes add their own.
    /// </summary>
    internal class ConfigurationConstants
    {
    }
}
