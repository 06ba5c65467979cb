using System;

namespace Telerik.WinControls.Converter.VSPackage
{
    /// <summary>
    /// The GUIDs of the converter's package and of its command set. The .vsct shipped beside the
    /// package (WinFormsConverter.vsct) uses the same values.
    /// </summary>
    internal static class GuidList
    {
        public const string PackageGuidString = "5b1d3a62-8e0c-4f7a-9c21-3d6e4b8f0a17";
        public const string CommandSetGuidString = "c2e7f4a9-1b36-4d58-a0e2-7f9c3b5d6e81";

        public static readonly Guid CommandSet = new Guid(CommandSetGuidString);
    }
}
