/*
 * Event data carrying an ErrorReport. The private setter rejects null, so constructing this with a
 * null report throws ArgumentNullException.
 */
using System;

namespace Telerik.VSX.ErrorReporting.Helpers
{
  public class ErrorReportWindowInputEventArgs : EventArgs
  {
    private ErrorReport report;

    public ErrorReportWindowInputEventArgs(ErrorReport report)
    {
      this.Report = report;
    }

    public ErrorReport Report
    {
      get
      {
        return this.report;
      }

      private set
      {
        if (value == null)
        {
          throw new ArgumentNullException("The report cannot be null.");
        }

        this.report = value;
      }
    }
  }
}
