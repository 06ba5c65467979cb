using System;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// The parts of an assembly's name that fusion's IAssemblyName.GetDisplayName writes.
    /// </summary>
    [Flags]
    public enum AssemblyNameDisplayFlags : uint
    {
        /// <summary>
        /// Version, culture, public key token, processor architecture and retargetable flag.
        /// </summary>
        ALL = 0x01 | 0x02 | 0x04 | 0x20 | 0x80
    }
}
