/*
 * Holds an exception with a product code, product name, summary, optional extra text and an
 * environment context, and formats them into a short and a detailed message. Both messages put the
 * extra text first when it is non-empty. The short constructor supplies a default
 * ErrorReportContext.
 */
using Telerik.VSX.ErrorReporting.Helpers;

namespace Telerik.VSX.ErrorReporting
{
  using System;
  using System.Reflection;
  using System.Text;

  public class ErrorReport
  {
    /// <summary>
    /// Set only once in the constructor and exposed read-only through Context; ErrorReport itself
    /// never reads it.
    /// </summary>
    private readonly IErrorReportContext context;

    private string summary;
    private string additionalInfo;
    private string productCode;
    private string productName;
    private Exception exception;

    public ErrorReport(Exception exception, string productCode, string productName, string summary, string additionalInfo = "")
      : this(exception, productCode, productName, summary, additionalInfo, new ErrorReportContext())
    {
    }

    public ErrorReport(Exception exception, string productCode, string productName, string summary, string additionalInfo, IErrorReportContext context)
    {
      this.Exception = exception;
      this.ProductCode = productCode;
      this.ProductName = productName;
      this.Summary = summary;
      this.AdditionalInfo = additionalInfo;

      this.context = context;
    }

    public Exception Exception
    {
      get
      {
        return this.exception;
      }

      private set 
      { 
        this.exception = value; 
      }
    }

    public string ProductCode
    {
      get
      {
        return this.productCode;
      }

      private set
      {
        this.productCode = value;
      }
    }

    public string ProductName
    {
      get
      {
        return this.productName;
      }

      private set
      {
        this.productName = value;
      }
    }

    public string Summary
    {
      get
      {
        return this.summary;
      }

      private set
      {
        this.summary = value;
      }
    }

    public string AdditionalInfo
    {
      get
      {
        return this.additionalInfo;
      }

      private set
      {
        this.additionalInfo = value;
      }
    }

    public IErrorReportContext Context
    {
      get
      {
        return this.context;
      }
    }

    /// <summary>
    /// Uses the full exception text, with loader exceptions expanded, and joins any extra text with
    /// a colon, for example "Build: System.IO.IOException: ...".
    /// </summary>
    public virtual string GetDetailedError()
    {
      string errorMessage = this.GetExceptionDetailedError();

      if (!string.IsNullOrEmpty(this.additionalInfo))
      {
        errorMessage = string.Format("{0}: {1}", this.additionalInfo, errorMessage);
      }

      return errorMessage;
    }

    public virtual string GetShortError()
    {
      // Requires a non-null Exception. For example, Summary "Save failed." and message "Access
      // denied" give "Save failed. Access denied". With extra text "Solution", this becomes
      // "Solution Save failed. Access denied".
      string errorMessage = string.Format("{0} {1}", this.Summary, this.exception.Message);

      if (!string.IsNullOrEmpty(this.additionalInfo))
      {
        errorMessage = string.Format("{0} {1}", this.additionalInfo, errorMessage);
      }

      return errorMessage;
    }

    private string GetExceptionDetailedError()
    {
      // A ReflectionTypeLoadException gets its own formatting, so that each loader exception is
      // written out ahead of the main exception text.
      if (this.Exception is ReflectionTypeLoadException)
      {
        return this.GetReflectionTypeLoadExceptionDetailedError();
      }

      return this.Exception.ToString();
    }

    private string GetReflectionTypeLoadExceptionDetailedError()
    {
      StringBuilder sb = new StringBuilder();
      
      ReflectionTypeLoadException exceptionASRTLE = this.Exception as ReflectionTypeLoadException;

      // Each loader exception gets a labelled entry followed by a blank line. The outer
      // exception's text is appended last.
      foreach (Exception innerException in exceptionASRTLE.LoaderExceptions)
      {
        sb.AppendLine(string.Format("LOADER EXCEPTION: {0}", innerException.ToString()));
        sb.AppendLine();
      }

      sb.Append(exceptionASRTLE.ToString());

      return sb.ToString();
    }
  }
}
