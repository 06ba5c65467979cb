/*
 * Formats a string with the assembly's AssemblyName as argument {0}, which renders as its full
 * display name.
 */
using System.Reflection;

namespace Telerik.VSX.Shell.Helpers
{
	public static class VersionedResourceHelper
	{
		public static string FormatVersionedResourceString(string stringFormat, Assembly assembly)
		{
			return string.Format(stringFormat, assembly.GetName());
		}
	}
}
