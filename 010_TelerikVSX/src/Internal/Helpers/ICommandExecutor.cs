namespace Telerik.VSX.Internal.Helpers
{
    /// <summary>
    /// Runs the product's menu commands by their ids.
    /// </summary>
    public interface ICommandExecutor
    {
        void Execute(uint commandId);
    }
}
