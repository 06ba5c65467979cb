/*
 * Maps product codes to documentation pages about latest-version retrieval, looked up through
 * UrlRepositoryBase.GetUrl.
 */
using System.Collections.Generic;

namespace Telerik.VSX.Helpers
{
    internal class GetLatestVersionUrlRepository : UrlRepositoryBase
    {
        /// <summary>
        /// Keys are matched case-sensitively by the default comparer. KENDOUIMVC and
        /// KENDOUICOMPLETE share one page. UIXAM is a known code, so GetUrl returns its empty
        /// string instead of throwing; callers that open the result get no page for it.
        /// </summary>
        private readonly IDictionary<string, string> getLatestVersionUrls = new Dictionary<string, string>
        {
            { "RCAJAX", "http://docs.vendor.example/devtools/aspnet-ajax/general-information/integration-with-visual-studio/visual-studio-extensions/automatic-latest-version-retrieval" },
            { "RCWPF", "http://docs.vendor.example/devtools/wpf/visual-studio-extensions/vs-extensions-project-latest-version-acquirer" },
            { "RCWF", "http://docs.vendor.example/devtools/winforms/installation-deployment-and-distribution/visual-studio-extensions/latest-version-acquirer" },
            { "KENDOUIMVC", "http://docs.vendor.example/kendo-ui/aspnet-mvc/vs-integration/latest-version-retrieval" },
            { "KENDOUICOMPLETE", "http://docs.vendor.example/kendo-ui/aspnet-mvc/vs-integration/latest-version-retrieval" },
            { "UIASPCORE", "http://docs.vendor.example/aspnet-core/vs-integration/latest-version-retrieval" },
            { "UIXAM", string.Empty }
        };

        protected override IDictionary<string, string> Urls
        {
            get
            {
                return getLatestVersionUrls;
            }
        }
    }
}
