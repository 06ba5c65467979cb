/*
 * Reports one product usage with its start-up type and arguments.
 */
namespace Telerik.VSX.Tracking
{
    public interface IApiAnalyzerTracker
    {
        void TrackUsage(string productCode, string startUpType, string arguments);
    }
}
