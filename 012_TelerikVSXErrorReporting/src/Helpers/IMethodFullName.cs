/*
 * Turns a reflected method into one descriptive display string.
 */
using System.Reflection;

namespace Telerik.VSX.ErrorReporting.Helpers
{
  public interface IMethodFullName
  {
    string GetFullName(MethodBase methodBase);
  }
}
