/*
 * Adapts a Microsoft.Win32.RegistryKey to IRegistryKey through explicit interface members, so its
 * operations are reachable only through an IRegistryKey reference. Each member forwards directly
 * to the wrapped key, and exceptions from the key pass through unchanged.
 */
using Microsoft.Win32;

namespace Telerik.VSX.Internal.Registry
{
	internal class RegistryKeyWrap : IRegistryKey
	{
		private RegistryKey registryKey;

		public RegistryKeyWrap(RegistryKey originalKey)
		{
			this.registryKey = originalKey;
		}

		void IRegistryKey.Close()
		{
			this.registryKey.Close();
		}

		void IRegistryKey.CreateSubKey(string subKey, RegistryKeyPermissionCheck permission)
		{
			// The subkey handle returned by RegistryKey.CreateSubKey is not kept.
			this.registryKey.CreateSubKey(subKey, permission);
		}

		void IRegistryKey.DeleteSubKey(string subKey)
		{
			this.registryKey.DeleteSubKey(subKey);
		}

		void IRegistryKey.DeleteValue(string value)
		{
			this.registryKey.DeleteValue(value);
		}

		void IRegistryKey.Flush()
		{
			this.registryKey.Flush();
		}

		string[] IRegistryKey.GetSubKeyNames()
		{
			return this.registryKey.GetSubKeyNames();
		}

		object IRegistryKey.GetValue(string valueName)
		{
			return this.registryKey.GetValue(valueName);
		}

		RegistryValueKind IRegistryKey.GetValueKind(string name)
		{
			return this.registryKey.GetValueKind(name);
		}

		string[] IRegistryKey.GetValueNames()
		{
			return this.registryKey.GetValueNames();
		}

		/// <summary>
		/// A missing subkey yields null rather than a wrapper around null. An opened subkey gets
		/// its own wrapper, which the caller is responsible for closing.
		/// </summary>
		IRegistryKey IRegistryKey.OpenSubKey(string name, bool writable)
		{
			var subKey = this.registryKey.OpenSubKey(name, writable);
			if (subKey == null)
			{
				return null;
			}

			return new RegistryKeyWrap(subKey);
		}

		void IRegistryKey.SetValue(string name, object value, RegistryValueKind valueKind)
		{
			this.registryKey.SetValue(name, value, valueKind);
		}
	}
}
