/*
 * Reads a method's name, declaring type name and parameter type names. MethodFullName depends only
 * on this interface.
 */
using System.Reflection;

namespace Telerik.VSX.ErrorReporting.Helpers
{
  public interface IMethodBaseWrapper
  {
    string GetName(MethodBase method);

    string GetDeclaringTypeFullName(MethodBase method);

    string[] GetParameterTypes(MethodBase method);
  }
}
