/*
 * Presents an ErrorReport to the user, modally or not.
 */
namespace Telerik.VSX.ErrorReporting
{
  public interface IErrorReporter
  {
    void Report(ErrorReport report, bool modal);
  }
}
