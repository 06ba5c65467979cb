using System.Diagnostics;

namespace Telerik.VSX.Tracking.URL
{
    /// <summary>
    /// Opens the address in the user's default browser.
    /// </summary>
    public class LinkStarter : ILinkStarter
    {
        public void Start(string url)
        {
            Process.Start(url);
        }
    }
}
