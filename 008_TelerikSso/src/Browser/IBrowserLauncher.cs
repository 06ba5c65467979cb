/*
 * Declares a single operation that opens a given URL; DefaultBrowserLauncher implements it.
 */
namespace Telerik.Sso.Browser
{
	public interface IBrowserLauncher
	{
		void Launch(string url);
	}
}
