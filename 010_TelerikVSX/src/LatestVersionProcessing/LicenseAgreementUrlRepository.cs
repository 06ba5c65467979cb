/*
 * Supplies per-product license agreement page addresses to the lookup logic in UrlRepositoryBase,
 * which reads them through the overridden Urls property.
 */
using System.Collections.Generic;
using Telerik.VSX.Helpers;

namespace Telerik.VSX.LatestVersionProcessing
{
    /// <summary>
    /// Declares and provides the url for downloading the license page for a specific product. 
    /// </summary>
    internal class LicenseAgreementUrlRepository : UrlRepositoryBase
    {
        /// <summary>
        /// Keys are product codes compared with the default ordinal, case-sensitive string
        /// comparer. A repeated key in this initializer would throw ArgumentException when the
        /// repository is constructed.
        /// </summary>
        private readonly IDictionary<string, string> licenseAgreementsUrls = new Dictionary<string, string>
        {
            {"RCAJAX", "http://www.vendor.example/purchase/license-agreement/aspnet-ajax"},
            {"KENDOUIMVC", "http://www.vendor.example/purchase/license-agreement/aspnet-mvc"},
            {"RCWPF", "http://www.vendor.example/purchase/license-agreement/wpf-dlw-s"},
            {"RCWF", "http://www.vendor.example/purchase/license-agreement/winforms-dlw-s"},
            {"UIASPCORE", "http://www.vendor.example/purchase/license-agreement/aspnet-core"},
            {"KENDOUICOMPLETE", "http://www.vendor.example/purchase/license-agreement/kendo-ui-professional"},
            {"UIXAM", "http://www.vendor.example/purchase/license-agreement/ui-for-xamarin-cross-platform"}
        };

        /// <summary>
        /// Exposes the instance's own table, not a copy.
        /// </summary>
        protected override IDictionary<string, string> Urls => this.licenseAgreementsUrls;
    }
}
