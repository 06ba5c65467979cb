using System;
using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// The fusion.dll COM interface of an application context; the GAC enumeration passes none.
    /// </summary>
    [ComImport]
    [Guid("7c23ff90-33af-11d3-95da-00a024a85b51")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IApplicationContext
    {
        void SetContextNameObject(IAssemblyName name);

        void GetContextNameObject(out IAssemblyName name);

        void Set([MarshalAs(UnmanagedType.LPWStr)] string name, object value, uint size, uint flags);

        void Get([MarshalAs(UnmanagedType.LPWStr)] string name, out object value, ref uint size, uint flags);

        void GetDynamicDirectory(out int directory, ref uint size);
    }
}
