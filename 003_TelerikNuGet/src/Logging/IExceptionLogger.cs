/*
 * Contract for logging an exception tagged with a product code and a category.
 */
using System;

namespace Telerik.NuGet.Logging
{
    internal interface IExceptionLogger
    {
        void LogError(Exception ex, string productCode, string errorCategory);
    }
}
