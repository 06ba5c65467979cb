using System.Collections.Generic;

namespace Telerik.VSX.Helpers.GlobalAssemblyCache
{
    /// <summary>
    /// The full names of the assemblies in the GAC.
    /// </summary>
    public interface IAssemblyCacheInterface
    {
        IList<string> AllGacEntries { get; }

        void Refresh();
    }
}
