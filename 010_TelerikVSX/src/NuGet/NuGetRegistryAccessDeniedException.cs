/*
 * An exception type with no added state; its three constructors forward their arguments unchanged
 * to System.Exception.
 */
using System;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// It has no access modifier, so the type is internal to its assembly.
    /// </summary>
    class NuGetRegistryAccessDeniedException : Exception
    {
        public NuGetRegistryAccessDeniedException()
            : base()
        { }

        public NuGetRegistryAccessDeniedException(string message)
            : base(message)
        { }

        public NuGetRegistryAccessDeniedException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
