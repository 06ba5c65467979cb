/*
 * Maps product codes to purchase page URLs, looked up through UrlRepositoryBase.GetUrl.
 */
using System.Collections.Generic;

namespace Telerik.VSX.Helpers
{
    public class PurchasePageUrlRepository : UrlRepositoryBase
    {
        /// <summary>
        /// Only these five codes are known. UIASPCORE and UIXAM, which the latest-version
        /// repository lists, make GetUrl throw ArgumentOutOfRangeException here.
        /// </summary>
        private readonly IDictionary<string, string> purchasePageUrls = new Dictionary<string, string>
        {
            { "RCAJAX", "https://www.vendor.example/purchase/individual/aspnet-ajax.aspx" },
            { "KENDOUIMVC", "https://www.vendor.example/purchase/aspnet-mvc" },
            { "RCWPF", "https://www.vendor.example/purchase/individual/wpf.aspx" },
            { "RCWF", "https://www.vendor.example/purchase/individual/winforms.aspx" },
            { "KENDOUICOMPLETE", "https://www.vendor.example/purchase/kendo-ui" },
        };

        protected override IDictionary<string, string> Urls
        {
            get
            {
                return purchasePageUrls;
            }
        }
    }
}
