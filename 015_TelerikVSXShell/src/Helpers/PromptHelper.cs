/*
 * Stores true under a fixed key in the running WPF application's resources; with no
 * Application.Current the call does nothing.
 */
using System.Windows;
using System.Runtime.Versioning;

namespace Telerik.VSX.Shell.Helpers
{
	public class PromptHelper
	{
		private const string RadControlsTrialPropmptResourceKey = "Telerik.Windows.Controls.Key";

		public static void MarkPromptAsShown()
		{
			if (Application.Current != null)
			{
				Application.Current.Resources[RadControlsTrialPropmptResourceKey] = true;
			}
		}
	}
}
