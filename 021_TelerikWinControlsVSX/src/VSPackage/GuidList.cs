using System;

namespace Telerik.WinControls.VSX.VSPackage
{
    /// <summary>
    /// The GUIDs of the package and of its command set. The .vsct shipped beside the package
    /// (WinControlsVSX.vsct) uses the same values.
    /// </summary>
    internal static class GuidList
    {
        public const string PackageGuidString = "9d91d477-10fd-4d2d-a401-967070d49431";
        public const string CommandSetGuidString = "0fa835c6-4094-433c-9c3f-6f8c878c90ad";

        public static readonly Guid CommandSet = new Guid(CommandSetGuidString);
    }
}
