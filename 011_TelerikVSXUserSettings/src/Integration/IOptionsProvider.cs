/*
 * Contract for a type that supplies its options as one string.
 */
namespace Telerik.VSX.UserSettings.Integration
{
    public interface IOptionsProvider
    {
        string ProvideOptions();
    }
}
