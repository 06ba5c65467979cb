namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Runs the package command with the given menu command id.
    /// </summary>
    public interface ICommandExecutor
    {
        void Execute(uint commandId);
    }
}
