/*
 * An exception type that adds no members; each constructor passes its arguments straight to the
 * matching System.Exception constructor.
 */
using System;

namespace Telerik.VSX.NuGet
{
    /// <summary>
    /// It is internal by default, since it has no access modifier.
    /// </summary>
    class NuGetRepositoryAccessDeniedException : Exception
    {
        public NuGetRepositoryAccessDeniedException()
            : base()
        { }

        public NuGetRepositoryAccessDeniedException(string message)
            : base(message)
        { }

        public NuGetRepositoryAccessDeniedException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
