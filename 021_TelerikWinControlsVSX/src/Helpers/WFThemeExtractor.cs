using Telerik.VSX.Helpers;

namespace Telerik.WinControls.VSX.Helpers
{
    /// <summary>
    /// Extracts themes from assembly source code.
    /// </summary>
    internal class WFThemeExtractor : ThemeExtractor
    {
        /// <summary>
        /// Plugs in the WinForms theme lister, so extraction follows its theme-assembly rules.
        /// </summary>
        public WFThemeExtractor()
            : base(new WFThemeLister())
        {
        }
    }
}
