/*
 * Environment details attached to an ErrorReport: CLR version and OS description.
 */
namespace Telerik.VSX.ErrorReporting.Helpers
{
    public interface IErrorReportContext
  {
    string ClrVersion { get; }

    string OsInfo { get; }
  }
}
