/*
 * Stores and reads a user name and password under a per-user registry key. Each value goes through
 * a string encryptor with fixed entropy on write and on read. The default constructor uses the
 * current-user hive and a Unicode encryptor. Clearing writes encrypted empty strings instead of
 * deleting the values.
 */
using System.Text;
using Telerik.VSX.Internal.Helpers;
using Telerik.VSX.Internal.Registry;
using Telerik.WebSite.DataContracts;

namespace Telerik.VSX.Helpers
{
	public class LoginDataPersister : ILoginDataPersister
	{
		private const string TelerikRegistryKeyName = @"Software\Telerik";
		private const string MailValueName = "UserMail";
		private const string HashValueName = "UserHash";
		/// <summary>
		/// The same entropy bytes go to both Encrypt and Decrypt, so stored values must be read
		/// with exactly these bytes.
		/// </summary>
		private readonly byte[] entropy = System.Text.Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");

		public LoginDataPersister() :
			this(RegistryOperator.CurrentUser, new StringEncryptor(Encoding.Unicode))
		{
		}

		public LoginDataPersister(IRegistryOperator registryOperator, IStringEncryptor stringEncryptor)
		{
			this.registryOperator = registryOperator;
			this.stringEncryptor = stringEncryptor;
		}

		public void SaveLoginData(string username, string password)
		{
			this.SetRegistryValue(MailValueName, username);
			this.SetRegistryValue(HashValueName, password);
		}

		public UserCredential ReadLoginData()
		{
			string mail = this.GetRegistryValue(MailValueName);
			string hash = this.GetRegistryValue(HashValueName);

			// A missing key or value leaves Name or Password null, which UserCredentialsHelper
			// treats as unavailable.
			UserCredential result = new UserCredential
			{
                Name = mail,
                Password = hash
            };

            return result;
		}

		public void ClearLoginData()
		{
			this.SetRegistryValue(MailValueName, string.Empty);
			this.SetRegistryValue(HashValueName, string.Empty);
		}

		private string GetRegistryValue(string valueName)
		{
			var key = this.registryOperator.OpenSubKey(TelerikRegistryKeyName, false);
			if (key == null)
			{
				return null;
			}

			// A value that is not a string is treated as missing.
			var protectedMail = key.GetValue(valueName) as string;
			if (protectedMail == null)
			{
				return null;
			}

			var result = this.stringEncryptor.Decrypt(protectedMail, this.entropy);

			return result;
		}

		private void SetRegistryValue(string valueName, string value)
		{
			var protectedMail = this.stringEncryptor.Encrypt(value, this.entropy);
			// When the encryptor returns null, nothing is written and any earlier value stays.
			if (protectedMail != null)
			{
				this.registryOperator.SetValue(TelerikRegistryKeyName, valueName, protectedMail);
			}
		}

		private readonly IRegistryOperator registryOperator;
		private readonly IStringEncryptor stringEncryptor;
	}
}
