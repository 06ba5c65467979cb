/*
 * Holds three color strings for a theme preview, set once by the constructor and read-only after
 * that.
 */
namespace Telerik.VSX.ThemeModels
{
    /// <summary>
    /// The three colors that preview a theme.
    /// </summary>
    public class ThemeColors
    {
        /// <summary>
        /// Values are stored as given, without parsing.
        /// </summary>
        public ThemeColors(string color1, string color2, string color3)
        {
            this.Color1 = color1;
            this.Color2 = color2;
            this.Color3 = color3;
        }

        public string Color1 { get; private set; }

        public string Color2 { get; private set; }

        public string Color3 { get; private set; }
    }
}
