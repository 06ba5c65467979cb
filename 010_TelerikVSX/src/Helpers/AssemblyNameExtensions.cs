using System.Reflection;
using System.Text;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Formats public key tokens the way assembly display names do.
    /// </summary>
    public static class AssemblyNameExtensions
    {
        /// <summary>
        /// Returns a formatted hexadecimal string of the assembly's public key token.
        /// </summary>
        /// <param name="assemblyName">Assembly name of interest.</param>
        /// <returns>The assembly's public key token hexadecimal string.</returns>
        public static string GetPublicKeyTokenString(this AssemblyName assemblyName)
        {
            var bytes = assemblyName.GetPublicKeyToken();

            // Null means the token was never set. A name with an empty token gives an empty string
            // instead.
            if (bytes == null)
            {
                return null;
            }

            var sb = new StringBuilder();

            foreach (byte b in bytes)
            {
                // Each byte becomes two lowercase hex digits, so an 8-byte token gives 16
                // characters.
                sb.AppendFormat("{0:x2}", b);
            }

            return sb.ToString();
        }
    }
}
