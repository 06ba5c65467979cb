/*
 * Base for product-code-to-URL lookups; each subclass supplies the dictionary.
 */
using System;
using System.Collections.Generic;

namespace Telerik.VSX.Helpers
{
    public abstract class UrlRepositoryBase
    {
        protected abstract IDictionary<string, string> Urls { get; }

        public string GetUrl(string productCode)
        {
            // An unknown code throws ArgumentOutOfRangeException naming the code; there is no
            // fallback URL.
            if (Urls.ContainsKey(productCode))
            {
                return Urls[productCode];
            }
            else
            {
                var exceptionMessage = string.Format("Unknown product code - {0}.", productCode);
                throw new ArgumentOutOfRangeException("productCode", exceptionMessage);
            }
        }
    }
}
