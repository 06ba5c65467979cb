namespace Telerik.VSX.Tracking.URL
{
    /// <summary>
    /// Opens a web address.
    /// </summary>
    public interface ILinkStarter
    {
        void Start(string url);
    }
}
