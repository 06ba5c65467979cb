/*
 * Reflection reads that tolerate null: each method returns an empty string or an empty array,
 * instead of throwing, when the method or its declaring type is null.
 */
using System.Linq;
using System.Reflection;

namespace Telerik.VSX.ErrorReporting.Helpers
{
  /// <summary>
  /// A wrapper class around MethodBase, allowing only safe calls, fired on an instance of MethodBase.
  /// </summary>
  internal class MethodBaseWrapper : IMethodBaseWrapper
  {
    public string GetName(MethodBase method)
    {
      if (method == null)
      {
        return string.Empty;
      }

      return method.Name;
    }

    public string GetDeclaringTypeFullName(MethodBase method)
    {
      if (method == null || method.DeclaringType == null)
      {
        return string.Empty;
      }

      return method.DeclaringType.FullName;
    }

    public string[] GetParameterTypes(MethodBase method)
    {
      if (method == null || method.GetParameters() == null)
      {
        return new string[0];
      }

      // Each parameter type is written with Type.ToString. An int parameter and a string parameter
      // give "System.Int32" and "System.String".
      return method.GetParameters()
                   .Select(p => p.ParameterType.ToString())
                   .ToArray();
    }
  }
}
