/*
 * Shortens assembly names by deleting the Telerik.Windows.Controls., Telerik.Windows. and Telerik.
 * prefixes.
 */
using Telerik.VSX.Internal.Assembly;

namespace Telerik.VSX.Helpers
{
    internal class AssemblyNameConverter: IAssemblyNameConverter
    {
        private const string TelerikWindowsControlsPrefix = TelerikWindowsPrefix + "Controls.";

        private const string TelerikWindowsPrefix = TelerikPrefix + "Windows.";

        private const string TelerikPrefix = "Telerik.";

        /// <summary>
        /// Longest prefix first: "Telerik.Windows.Controls.GridView" becomes "GridView". With
        /// "Telerik." removed first it would stay "Windows.Controls.GridView".
        /// </summary>
        private static readonly string[] PrefixesForRemoval = { TelerikWindowsControlsPrefix, TelerikWindowsPrefix, TelerikPrefix };

        public string GetShortAssemblyName(string assemblyName)
        {
            var shortName = assemblyName;

            foreach (var prefix in PrefixesForRemoval)
            {
                // Replace removes every occurrence anywhere in the name, not just at the start.
                shortName = shortName.Replace(prefix, string.Empty);
            }

            return shortName;
        }
    }
}
