using System;
using System.Diagnostics.CodeAnalysis;
using EnvDTE;
using EnvDTE80;
using Telerik.VSX.Shell.Helpers;

namespace Telerik.VSX.Helpers
{
    /// <summary>
    /// Source control queries on a DTE solution.
    /// </summary>
    public static class SolutionExtensions
    {
        private const string TfsProviderGuid = "{4CA58AB2-18FA-4F8D-95D4-32DDF27D184C}";

        // <summary>
        // Gets a value indicating whether the solution is in source control.
        // </summary>
        // <value>
        //  <c>true</c> if IsInSourceControl; otherwise, <c>false</c>.
        // </value>
        public static bool GetIsInSourceControl(this Solution solution)
        {
            try
            {
                var sourceControl = (SourceControl2)solution.DTE.SourceControl;

                SourceControlBindings bindings = sourceControl.GetBindings(solution.GetFullPath());

                // Only bindings whose provider id equals this GUID count, ignoring case. Other
                // providers give false.
                return bindings != null && bindings.ProviderName.Equals(TfsProviderGuid, StringComparison.OrdinalIgnoreCase);
            }
            catch (NotImplementedException)
            {
                return false; 
            }
        }
    }
}
