/*
 * Maps product codes to documentation pages about adding the controls to the Visual Studio
 * toolbox, and exposes that map as the base repository's Urls.
 */
using System.Collections.Generic;

namespace Telerik.VSX.Helpers
{
    internal class ToolboxConfigureUrlRepository : UrlRepositoryBase
    {
        /// <summary>
        /// Uses the default comparer, so keys match only with exact case: "RCWPF" is found, "rcwpf"
        /// is not.
        /// </summary>
        private readonly IDictionary<string, string> toolboxConfigureUrls =
            new Dictionary<string, string>()
            {
                //AJAX Toolbox Configure
                {"RCAJAX", "http://docs.vendor.example/devtools/aspnet-ajax/general-information/integration-with-visual-studio/adding-the-controls-to-the-visual-studio-toolbox"},

                //// WPF Toolbox Configure
                {"RCWPF", "http://docs.vendor.example/devtools/wpf/installation-and-deployment/adding-ui-to-visual-studio-toolbox/installation-adding-to-vs-2015-toolbox"},

                //// Winforms Toolbox Configure
                {"RCWF", "http://docs.vendor.example/devtools/winforms/installation-deployment-and-distribution/adding-radcontrols-to-visual-studio-toolbox"}
            };

        protected override IDictionary<string, string> Urls
        {
            get
            {
                return this.toolboxConfigureUrls;
            }
        }
    }
}
