/*
 * Declares the fusion.dll GAC cache interface for COM interop. PreserveSig on each method makes
 * failures come back as int HRESULTs rather than exceptions. Member order must follow the COM
 * vtable, so the members cannot be reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// The fusion.dll COM interface that installs and removes assemblies in the GAC.
    /// </summary>
    [ComImport]
    [Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyCache
    {
        [PreserveSig]
        int UninstallAssembly(uint flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, IntPtr referenceData, out uint disposition);

        [PreserveSig]
        int QueryAssemblyInfo(uint flags, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName, IntPtr assemblyInfo);

        [PreserveSig]
        int CreateAssemblyCacheItem(uint flags, IntPtr reserved, out IntPtr assemblyCacheItem, [MarshalAs(UnmanagedType.LPWStr)] string assemblyName);

        [PreserveSig]
        int CreateAssemblyScavenger(out object assemblyScavenger);

        /// <summary>
        /// manifestFilePath is a file on disk, while UninstallAssembly and QueryAssemblyInfo take
        /// an assembly name.
        /// </summary>
        [PreserveSig]
        int InstallAssembly(uint flags, [MarshalAs(UnmanagedType.LPWStr)] string manifestFilePath, IntPtr referenceData);
    }
}
