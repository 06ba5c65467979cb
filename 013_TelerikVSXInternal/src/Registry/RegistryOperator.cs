/*
 * Reads and writes the registry relative to one root hive, chosen through the LocalMachine or
 * CurrentUser properties; each of these builds a new operator on every access. Enumerating,
 * creating, deleting and opening subkeys work on RegistryKey handles taken from that root.
 * GetValue and SetValue instead go through the static Registry methods, using a full path built
 * from the root's name.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;

namespace Telerik.VSX.Internal.Registry
{
    internal class RegistryOperator : IRegistryOperator
    {
        private readonly RegistryKey registry;

        private RegistryOperator(RegistryKey registry)
        {
            this.registry = registry;
        }

        public static RegistryOperator LocalMachine
        {
            get
            {
                return new RegistryOperator(Microsoft.Win32.Registry.LocalMachine);
            }
        }

        public static IRegistryOperator CurrentUser
        {
            get
            {
                return new RegistryOperator(Microsoft.Win32.Registry.CurrentUser);
            }
        }

        public IList<string> GetSubKeyNames(string registryKeyPath)
        {
            var key = this.registry.OpenSubKey(registryKeyPath);
            // A missing key yields an empty array instead of null.
            if (key == null)
            {
                return new string[0];
            }

            return key.GetSubKeyNames();
        }

        public void CreateSubKey(string registryKeyPath)
        {
            this.registry.CreateSubKey(registryKeyPath);
        }

        public void DeleteSubKey(string subkey, string registryKeyPath)
        {
            // Opens the parent key writable and removes the named subkey together with everything
            // beneath it.
            this.registry.OpenSubKey(registryKeyPath, true).DeleteSubKeyTree(subkey);
        }

        public object GetValue(string registryKeyPath, string valueName)
        {
            // The root's Name is the hive name, so HKEY_CURRENT_USER plus the path gives
            // HKEY_CURRENT_USER\path. The null default is returned both when the value is absent
            // and when the key does not exist.
            var key = this.registry.Name + @"\" + registryKeyPath;
            return Microsoft.Win32.Registry.GetValue(key, valueName, null);
        }

        public void SetValue(string registryKeyPath, string valueName, int value)
        {
            var key = this.registry.Name + @"\" + registryKeyPath;
            // Registry.SetValue creates the key if it does not exist; this overload stores a
            // DWORD.
            Microsoft.Win32.Registry.SetValue(key, valueName, value, RegistryValueKind.DWord);
        }

        public void SetValue(string registryKeyPath, string valueName, string value)
        {
            var key = this.registry.Name + @"\" + registryKeyPath;
            // This overload stores the value as a REG_SZ string.
            Microsoft.Win32.Registry.SetValue(key, valueName, value, RegistryValueKind.String);
        }

        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            // Same contract as RegistryKeyWrap.OpenSubKey: null when the subkey is absent,
            // otherwise a new wrapper.
            var subKey = this.registry.OpenSubKey(name, writable);
            if (subKey == null)
            {
                return null;
            }

            return new RegistryKeyWrap(subKey);
        }
    }
}
