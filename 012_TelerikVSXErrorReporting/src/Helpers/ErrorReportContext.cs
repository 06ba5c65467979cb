/*
 * Supplies environment details for an error report. The CLR version comes from
 * Environment.Version. The OS description is built from an IOperatingSystem, which by default
 * reads from the local machine registry.
 */
using Telerik.VSX.Internal.OperatingSystem;
using Telerik.VSX.Internal.Registry;

namespace Telerik.VSX.ErrorReporting.Helpers
{
  public class ErrorReportContext : IErrorReportContext
  {
    private readonly IOperatingSystem operatingSystem;
    private string osInfo;

    public ErrorReportContext()
      : this(new OperatingSystem(RegistryOperator.LocalMachine))
    {
    }

    public ErrorReportContext(IOperatingSystem operatingSystem)
    {
      this.operatingSystem = operatingSystem;
    }

    public string ClrVersion
    {
      get
      {
        return System.Environment.Version.ToString();
      }
    }

    public string OsInfo
    {
      get
      {
        // The OS string is built on first access and then cached. An empty result is rebuilt on
        // the next access.
        if (string.IsNullOrEmpty(this.osInfo))
        {
          this.osInfo = this.GetOSInformation();
        }

        return this.osInfo;
      }
    }

    private string GetOSInformation()
    {
      // Produces a string shaped like "Name Architecture v.Version ServicePack".
      string osInfoString = string.Format("{0} {1} v.{2} {3}", this.operatingSystem.Name, this.operatingSystem.Architecture, this.operatingSystem.Version, this.operatingSystem.ServicePack);
      return osInfoString;
    }
  }
}
