/*
 * Base for trackers that report which widget components were used. It stores the session, product
 * code and name, transport service and payload factory for subclasses, and each subclass
 * implements SendLicensingInformation to act on the current set of components.
 */
using System.Collections.Generic;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.Tracking
{
    public abstract class ComponentUsedTracker<T>
        where T : WidgetComponent
    {
        protected readonly ITrackingTransportService TrackingTransportService;
        protected readonly IPayloadFactory PayloadFactory;
        protected readonly ISession Session;

        public ComponentUsedTracker(ISession session, string productCode, string productName, ITrackingTransportService trackingTransportService, IPayloadFactory payloadFactory)
        {
            this.Session = session;
            ProductCode = productCode;
            ProductName = productName;
            TrackingTransportService = trackingTransportService;
            PayloadFactory = payloadFactory;
        }

        public string ProductCode { get; private set; }

        public string ProductName { get; private set; }

        /// <summary>
        /// A HashSet is passed, so each component appears at most once, judged by T's equality.
        /// </summary>
        public abstract void SendLicensingInformation(HashSet<T> currentComponents);
    }
}
