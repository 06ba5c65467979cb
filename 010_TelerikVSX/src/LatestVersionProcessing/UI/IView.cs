namespace Telerik.VSX.LatestVersionProcessing.UI
{
    /// <summary>
    /// A view its view model can close.
    /// </summary>
    public interface IView
    {
        void Close();
    }
}
