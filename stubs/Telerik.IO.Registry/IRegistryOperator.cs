// Stand-in for Telerik.IO.Registry.IRegistryOperator of the vendor's registry helper.
namespace Telerik.IO.Registry
{
    public interface IRegistryOperator
    {
        /// <summary>
        /// The value under the key path below this operator's root, or null when the key or the
        /// value is missing.
        /// </summary>
        object GetValue(string keyPath, string valueName);
    }
}
