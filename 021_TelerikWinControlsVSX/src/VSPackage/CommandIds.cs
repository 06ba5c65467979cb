namespace Telerik.WinControls.VSX.VSPackage
{
    /// <summary>
    /// The ids of the package's menu commands in the command set of <see cref="GuidList.CommandSet"/>.
    /// PackageBase registers one command per value and casts the values to uint[], so the underlying
    /// type must stay uint. The .vsct uses the same ids.
    /// </summary>
    internal enum CommandIds : uint
    {
        CreateNewMain = 0x0100,
        ConvertMain = 0x0101,
        ConfigureMain = 0x0102,
        UpgradeMain = 0x0103,
        CreateScenarioMain = 0x0104,
        ConfigureDplMain = 0x0105,

        ConvertContext = 0x0110,
        ConfigureContext = 0x0111,
        UpgradeContext = 0x0112,
        CreateScenarioContext = 0x0113,

        LaunchStyleBuilder = 0x0120,

        ConfigureSpreadProcessing = 0x0130,
        ConfigureSpreadStreamProcessing = 0x0131,
        ConfigureWordProcessing = 0x0132,
        ConfigurePdfProcessing = 0x0133,

        ConfigureToolbox = 0x0140,
    }
}
