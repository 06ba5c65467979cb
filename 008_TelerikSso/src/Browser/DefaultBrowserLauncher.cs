/*
 * Opens a URL by passing it directly to Process.Start.
 */
using System.Diagnostics;

namespace Telerik.Sso.Browser
{
	public class DefaultBrowserLauncher : IBrowserLauncher
	{
		public void Launch(string url)
		{
			Process.Start(url);
		}
	}
}
