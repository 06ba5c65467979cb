using Microsoft.Win32;

namespace Telerik.VSX.Internal.Registry
{
    /// <summary>
    /// An open registry key, so callers can be run against a key other than the real registry.
    /// </summary>
    public interface IRegistryKey
    {
        void Close();

        void CreateSubKey(string subKey, RegistryKeyPermissionCheck permission);

        void DeleteSubKey(string subKey);

        void DeleteValue(string value);

        void Flush();

        string[] GetSubKeyNames();

        object GetValue(string valueName);

        RegistryValueKind GetValueKind(string name);

        string[] GetValueNames();

        IRegistryKey OpenSubKey(string name, bool writable);

        void SetValue(string name, object value, RegistryValueKind valueKind);
    }
}
