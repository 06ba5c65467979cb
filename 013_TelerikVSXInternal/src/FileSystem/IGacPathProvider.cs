using System.Collections.Generic;

namespace Telerik.VSX.Internal.FileSystem
{
    /// <summary>
    /// The folders of the global assembly cache.
    /// </summary>
    public interface IGacPathProvider
    {
        IEnumerable<string> GetPaths();
    }
}
