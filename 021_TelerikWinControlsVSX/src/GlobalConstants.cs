/*
 * Holds WinForms-specific string constants for the extension alongside those of the shared base
 * class: product names, key names, a product directory name, two messages for an unavailable HDPI
 * scaling option and a theme assembly name prefix.
 */
namespace Telerik.WinControls.VSX
{
    /// <summary>
    /// This class holds all the constants of the application.
    /// </summary>
    class GlobalConstants : Telerik.VSX.GlobalConstants
    {
        public const string WinControlsVsExtensionsProductName = "Telerik WinForms VSExtensions";
        public const string SolutionDistributionProductDirectoryName = "RCWF";

        public const string RadControlsForWinFormsProductName = "Telerik UI for WinForms";
        public const string RadControlsForWinFormsProductKeyName = "RadControlsForWinForms";
        public const string RadControlsForWinFormsAssemblyFoldersExKeyName = "RadControls for WinForms";

        public const string HPIScalingDefaultDisabledMessage = "Minimum supported version: 2019.1";
        public const string HPIScalingNotSupportedProjectTypeDisabledMessage = "Unsupported project type";

        /// <summary>
        /// The trailing dot is part of the value.
        /// </summary>
        public const string ThemeAssemblyMarker = "Telerik.WinControls.Themes.";
    }
}
