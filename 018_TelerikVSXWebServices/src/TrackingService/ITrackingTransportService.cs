using System.Collections.Generic;
using System.Threading.Tasks;

namespace Telerik.VSX.WebServices.TrackingService
{
    /// <summary>
    /// Sends tracking payloads to the tracking service. A send that fails is dropped: tracking
    /// never throws to the code it reports on.
    /// </summary>
    public interface ITrackingTransportService
    {
        /// <summary>
        /// Sends on the calling thread and returns when done.
        /// </summary>
        void SendMetrics(IDictionary<string, string> payload);

        Task SendMetricsAsync(IDictionary<string, string> payload);

        /// <summary>
        /// Sends a detailed error report.
        /// </summary>
        Task SendErrorAsync(IDictionary<string, string> payload);
    }
}
