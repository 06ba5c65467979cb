using System.Collections.Generic;

namespace Telerik.VSX.Internal.Registry
{
    /// <summary>
    /// Reads and writes keys and values below one registry hive; paths are relative to the hive.
    /// </summary>
    public interface IRegistryOperator
    {
        IList<string> GetSubKeyNames(string registryKeyPath);

        void CreateSubKey(string registryKeyPath);

        void DeleteSubKey(string subkey, string registryKeyPath);

        object GetValue(string registryKeyPath, string valueName);

        void SetValue(string registryKeyPath, string valueName, int value);

        void SetValue(string registryKeyPath, string valueName, string value);

        IRegistryKey OpenSubKey(string name, bool writable);
    }
}
