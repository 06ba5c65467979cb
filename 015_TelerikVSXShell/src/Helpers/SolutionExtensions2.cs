/*
 * Reads the solution's "Path" property and returns null when its value is not a string.
 */
using System.IO;
using EnvDTE;

namespace Telerik.VSX.Shell.Helpers
{
    public static class SolutionExtensions2
    {
        public static string GetFullPath(this Solution solution)
        {
            return solution.Properties.Item("Path").Value as string;
        }
    }
}
