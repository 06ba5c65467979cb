namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Encrypts strings for the current user, so they can be stored.
    /// </summary>
    public interface IStringEncryptor
    {
        string Encrypt(string value, byte[] entropy);

        string Decrypt(string encryptedValue, byte[] entropy);
    }
}
