namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Protects a string for storage and reads it back; both directions take the same entropy.
    /// </summary>
    public interface IStringEncryptor
    {
        string Encrypt(string value, byte[] entropy);

        string Decrypt(string protectedValue, byte[] entropy);
    }
}
