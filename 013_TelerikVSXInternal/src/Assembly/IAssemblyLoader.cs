/*
 * Declares one loader that returns a System.Reflection.Assembly for given load information.
 */
namespace Telerik.VSX.Internal.Assembly
{
    public interface IAssemblyLoader
    {
        System.Reflection.Assembly ReflectionOnlyLoadFromShadowCopy(string loadInformation);
    }
}
