namespace Telerik.VSX.SolutionManagement
{
    /// <summary>
    /// Where the solution's files are kept: a file is made writable before it is rewritten.
    /// </summary>
    public interface ISolutionStorage
    {
        /// <summary>
        /// Checks the file out of source control when it is under source control and not yet
        /// checked out; otherwise does nothing.
        /// </summary>
        void EnsureCheckedOut(string fileFullPath);
    }
}
