namespace Telerik.WinControls.Converter.VSPackage
{
    /// <summary>
    /// The ids of the converter's menu commands in the command set of <see cref="GuidList.CommandSet"/>.
    /// PackageBase registers one command per value and casts the values to uint[], so the underlying
    /// type must stay uint. The .vsct uses the same ids.
    /// </summary>
    internal enum CommandIds : uint
    {
        ConvertControls = 0x0100,
    }
}
