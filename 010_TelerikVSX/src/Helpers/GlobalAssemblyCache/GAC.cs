using System.Runtime.InteropServices;


namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    // GAC private helper class to wrap the unmanaged functions and structures

    #region GAC

    /// <summary>
    /// Wrapper class to extern native code functions. 
    /// <para>For more information see native C++ Fusion Interfaces: http://msdn.microsoft.com/library/default.asp?url=/library/en-us/fusion/fusion/native_c__fusion_interfaces.asp</para>
    /// </summary> 
    internal class GAC
    {
        /// <summary>
        /// Returns an HRESULT, where 0 means success. Callers must check it before using the out
        /// interface.
        /// </summary>
        [DllImport("Fusion.dll", CharSet = CharSet.Auto)]
        public static extern int CreateAssemblyEnum(out IAssemblyEnum assemblyEnum, IApplicationContext applicationContext, IAssemblyName assemblyName, uint flags, int reserved);

        [DllImport("Fusion.dll", CharSet = CharSet.Auto)]
        internal static extern int CreateAssemblyCache(out IAssemblyCache asmCache, uint reserved);

    }

    #endregion GAC

}
