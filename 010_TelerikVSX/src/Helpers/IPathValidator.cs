namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Checks paths before files are written under them.
    /// </summary>
    public interface IPathValidator
    {
        bool IsPathValid(string path);

        bool PathLengthConforms(string path);
    }
}
