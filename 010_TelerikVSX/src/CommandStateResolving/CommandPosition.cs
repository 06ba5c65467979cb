namespace Telerik.VSX.CommandStateResolving
{
    /// <summary>
    /// Where a command is placed in Visual Studio's menus.
    /// </summary>
    public enum CommandPosition
    {
        MainMenu,
        ContextMenu,
        AfterVersionInformationCommand
    }
}
