/*
 * Base for monitored processes whose result is a Release. The parameterless constructor supplies a
 * new VSDispatcher, and subclasses can attach a release notes link through a helper that never
 * throws.
 */
using Telerik.VSX.VSDispatcher;
using Telerik.VSX.WebServices.DownloadsService.DataModels;
using Telerik.VSX.WebServices.TrackingService;

namespace Telerik.VSX.LatestVersionProcessing
{
    internal abstract class ReleaseGetterProcessBase : BaseMonitoredProcess<Release>
    {
        private readonly ITrackingTransportService trackingTransportService;
        private readonly IPayloadFactory payloadFactory;
        
        public ReleaseGetterProcessBase(): this(new VSDispatcher.VSDispatcher()){}

        public ReleaseGetterProcessBase(IVSDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        protected void TrySetReleaseNotesUrl(Release release)
        {
            // Any exception from the setter, such as one from a null release or product code, is
            // swallowed, so a missing link never fails the process.
            try
            {
                var setter = new ReleaseNotesSetter();
                setter.TrySetReleaseNotesUrl(release);
            }
            catch
            {
            }
        }
    }
}
