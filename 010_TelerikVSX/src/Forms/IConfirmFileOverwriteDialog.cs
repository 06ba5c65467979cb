namespace Telerik.VSX.Forms
{
    /// <summary>
    /// Asks the user whether a file of the project is overwritten, and whether the answer holds
    /// for the files that follow.
    /// </summary>
    public interface IConfirmFileOverwriteDialog
    {
        bool? ShowDialog();

        bool ApplySameActionForAll { get; }
    }
}
