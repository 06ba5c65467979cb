/*
 * Declares the fusion.dll assembly-name interface that GAC enumeration returns for each entry.
 * Members follow the COM vtable order and return HRESULTs as int through PreserveSig, so a nonzero
 * result is checked, not caught.
 */
using System;
using System.Runtime.InteropServices;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// The fusion.dll COM interface of an assembly's name in the GAC.
    /// </summary>
    [ComImport]
    [Guid("CD193BC0-B4BC-11d2-9833-00C04FC31D2E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyName
    {
        [PreserveSig]
        int SetProperty(uint propertyId, IntPtr property, uint propertySize);

        [PreserveSig]
        int GetProperty(uint propertyId, IntPtr property, ref uint propertySize);

        [PreserveSig]
        int Finalize();

        /// <summary>
        /// displayFlags takes AssemblyNameDisplayFlags. displayNameLength is in and out: the buffer
        /// size goes in, and the size written or needed comes back.
        /// </summary>
        [PreserveSig]
        int GetDisplayName(IntPtr displayName, ref uint displayNameLength, uint displayFlags);

        /// <summary>
        /// Keeps this vtable slot so the methods after it stay in place.
        /// </summary>
        [PreserveSig]
        int Reserved(ref Guid refIID, [MarshalAs(UnmanagedType.IUnknown)] object unknown1, [MarshalAs(UnmanagedType.IUnknown)] object unknown2, [MarshalAs(UnmanagedType.LPWStr)] string unknown3, long unknown4, IntPtr unknown5, uint unknown6, out IntPtr unknown7);

        [PreserveSig]
        int GetName(ref uint bufferSize, IntPtr buffer);

        [PreserveSig]
        int GetVersion(out uint versionHigh, out uint versionLow);

        [PreserveSig]
        int IsEqual(IAssemblyName name, uint comparisonFlags);

        [PreserveSig]
        int Clone(out IAssemblyName name);
    }
}
