namespace Telerik.WinControls.VSX
{
    /// <summary>
    /// This class holds all the constants of the application
    /// </summary>
    class ConfigurationConstants : Telerik.VSX.ConfigurationConstants
    {
        /// <summary>
        /// The assembly name has no extension; the file name below is the same name plus ".dll", so
        /// the two are kept in step.
        /// </summary>
        public const string WinControlsAssemblyName = "Telerik.WinControls";
        public const string WinControlsAssemblyFileName = "Telerik.WinControls.dll";

        public const string StyleBuilderExecutableFileName = "VisualStyleBuilder.exe";
        public const string WinFormsControlDefaultThemeName = "Default";

        /// <summary>
        /// Length limit for a solution directory path in this extension.
        /// </summary>
        public const int MaxAllowedSolutionDirectoryLength = 160;

    }
}
