namespace Telerik.VSX.Internal
{
    /// <summary>
    /// Base of the configuration constants of each product; it holds none of its own.
    /// </summary>
    public class ConfigurationConstants
    {
    }
}
