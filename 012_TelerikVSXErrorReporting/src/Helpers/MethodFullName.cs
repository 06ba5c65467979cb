/*
 * Builds a "Type.Method(parameters)" string for a reflected method through an IMethodBaseWrapper,
 * which defaults to MethodBaseWrapper. If the method name or the declaring type name is empty, as
 * the wrapper returns for a null method, the result is "Unknown".
 */
using System.Globalization;

namespace Telerik.VSX.ErrorReporting.Helpers
{
  using System.Reflection;

  public class MethodFullName : IMethodFullName
  {
    private const string UnknownMethodName = "Unknown";
    private const string MethodFullNamePattern = "{0}.{1}({2})";
    private readonly IMethodBaseWrapper methodBaseWrapper;

    public MethodFullName()
      : this(new MethodBaseWrapper())
    {
    }

    public MethodFullName(IMethodBaseWrapper methodBaseWrapper)
    {
      this.methodBaseWrapper = methodBaseWrapper;
    }

    public string GetFullName(MethodBase methodBase)
    {
      string methodName = this.methodBaseWrapper.GetName(methodBase);
      string declaringTypeFullName = this.methodBaseWrapper.GetDeclaringTypeFullName(methodBase);

      // if the name or the full name of the type are empty - return "Unknown" name
      if (string.IsNullOrEmpty(methodName) || string.IsNullOrEmpty(declaringTypeFullName))
      {
        return UnknownMethodName;
      }

      string parameters = this.GetParameters(methodBase);
      // For Save(string, int) on MyApp.Store, this gives "MyApp.Store.Save(System.String,
      // System.Int32)". The invariant culture keeps the formatting independent of the current
      // culture.
      string methodFullDescription = string.Format(CultureInfo.InvariantCulture, MethodFullNamePattern, declaringTypeFullName, methodName, parameters);
      return methodFullDescription;
    }

    private string GetParameters(MethodBase methodBase)
    {
      string[] parameterTypes = this.methodBaseWrapper.GetParameterTypes(methodBase);
      // A method with no parameters gives an empty list, so the result ends in "()".
      string resultParameters = string.Join(", ", parameterTypes);
      return resultParameters;
    }
  }
}
