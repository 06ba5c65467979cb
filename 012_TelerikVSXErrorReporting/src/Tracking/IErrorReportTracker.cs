/*
 * Sends one error's product code, environment, message, exception type, method name and stack
 * trace for tracking.
 */
namespace Telerik.VSX.ErrorReporting.Tracking
{
    public interface IErrorReportTracker
    {
        void Track(string productCode, string clrVersion, string message, string osInfo, string exceptionType, string methodName, string exceptionStackTrace);
    }
}
