/*
 * Holds two public string constants: a four-part version number and a label text.
 */
namespace Telerik.VSX
{
    public class AboutVersionConstants
    {
        public const string VsExtensionsAboutVersion = "2013.1.1020.0";
        public const string VsExtensionsPLKGenerationVersion = "PLK Generation Version";
    }
}
