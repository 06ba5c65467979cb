/*
 * Reads install folders from the local machine registry. Under the product key, each subkey's
 * InstallDir value is taken when that directory exists. A missing product key, or one with no
 * subkeys, gives an empty list.
 */
using System.Collections.Generic;
using Telerik.VSX.Internal.FileSystem;
using Telerik.VSX.Internal.Registry;
namespace Telerik.VSX.DistributionListing.DistributionDiscovery
{
	internal class InstallationRegistrySearcher : IInstallationRegistrySearcher
	{
		private const string ProductInstallationKeyFormatString = "Software\\Telerik\\{0}\\";
		private const string InstallDirValueName = "InstallDir";
		private IRegistryOperator registryOperator;
		private IFileOperator fileOperator;
		protected virtual IFileOperator FileOperator
		{
			get
			{
				if (this.fileOperator == null)
				{
					this.fileOperator = new FileOperator();
				}
				return this.fileOperator;
			}
		}
		protected virtual IRegistryOperator RegistryOperator
		{
			get
			{
				if (this.registryOperator == null)
				{
					this.registryOperator = Telerik.VSX.Internal.Registry.RegistryOperator.LocalMachine;
				}
				return this.registryOperator;
			}
		}
		public static string GetFullProductInstallationKey(string productInstallationKeyName)
		{
			// For example, a key name of Foo gives Software\Telerik\Foo\.
			return string.Format(InstallationRegistrySearcher.ProductInstallationKeyFormatString, productInstallationKeyName);
		}
		IList<string> IInstallationRegistrySearcher.GetInstallFolders(string productInstallationKeyName)
		{
			IList<string> list = new List<string>();
			string fullProductInstallationKey = InstallationRegistrySearcher.GetFullProductInstallationKey(productInstallationKeyName);
			IRegistryKey registryKey = this.RegistryOperator.OpenSubKey(fullProductInstallationKey, false);
			if (registryKey == null)
			{
				return list;
			}
			string[] subKeyNames = registryKey.GetSubKeyNames();
			// No subkeys means nothing is installed under this product key, so the empty list is
			// returned early.
			if (subKeyNames.Length == 0)
			{
				return list;
			}
			string[] array = subKeyNames;
			// Each subkey contributes at most one folder, in subkey order.
			for (int i = 0; i < array.Length; i++)
			{
				string name = array[i];
				if (registryKey.OpenSubKey(name, false) != null)
				{
					IRegistryKey registryKey2 = registryKey.OpenSubKey(name, false);
					// The InstallDir value is cast to string, and the folder is kept only when the
					// file operator reports that directory exists, so a subkey whose folder is
					// gone adds nothing.
					string text = (string)registryKey2.GetValue(InstallationRegistrySearcher.InstallDirValueName);
					if (this.FileOperator.CheckDirectoryExists(text))
					{
						list.Add(text);
					}
				}
			}
			return list;
		}
	}
}
