/*
 * Records caught errors under a product code and category, either from an exception or from metric
 * key-value pairs supplied by the caller.
 */
namespace Telerik.VSX.ErrorReporting.Tracking
{
    using System;
    using System.Collections.Generic;

    public interface IHandledErrorTracker
    {
        void TrackHandledError(Exception e, string productCode, string errorCategory);
        void TrackHandledError(string productCode, string errorCategory, IDictionary<string, string> additionalMetrics);
    }
}
