using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// The fusion.dll COM interface that enumerates the assemblies in the GAC.
    /// </summary>
    [ComImport]
    [Guid("21b8916c-f28e-11d2-a473-00c04f8ef448")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyEnum
    {
        [PreserveSig]
        int GetNextAssembly(out IApplicationContext applicationContext, out IAssemblyName name, uint flags);

        [PreserveSig]
        int Reset();

        [PreserveSig]
        int Clone(out IAssemblyEnum assemblyEnum);
    }
}
