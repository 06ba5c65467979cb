/*
 * Wraps any ITracker so that an exception from its Track call is reported to a handled-error
 * tracker and then swallowed. The report carries the product code and a fixed ProductUsedTracking
 * category.
 */
using System;
using Telerik.VSX.ErrorReporting.Tracking;

namespace Telerik.VSX.Tracking
{
    /// <summary>
    /// Runs another tracker and reports its failures as handled errors, so tracking never breaks
    /// the caller.
    /// </summary>
    public class SafeTracker : ITracker
    {
        private const string TrackingErrorCategory = "ProductUsedTracking";

        private readonly ITracker tracker;
        private readonly string productCode;
        private readonly IHandledErrorTracker handledErrorTracker;

        /// <summary>
        /// Uses a new HandledErrorTracker when none is given.
        /// </summary>
        public SafeTracker(ITracker tracker, string productCode)
            : this(tracker, productCode, new HandledErrorTracker())
        {
        }

        public SafeTracker(ITracker tracker, string productCode, IHandledErrorTracker handledErrorTracker)
        {
            this.tracker = tracker;
            this.productCode = productCode;
            this.handledErrorTracker = handledErrorTracker;
        }

        public void Track()
        {
            try
            {
                // Only exceptions thrown synchronously are caught; work the wrapped tracker leaves
                // running without awaiting is outside this try.
                this.tracker.Track();
            }
            catch (Exception ex)
            {
                this.handledErrorTracker.TrackHandledError(ex, this.productCode, TrackingErrorCategory);
            }
        }
    }
}
