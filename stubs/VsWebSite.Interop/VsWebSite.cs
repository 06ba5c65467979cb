// Stand-in for VsWebSite.Interop: the object a web-site project's EnvDTE.Project.Object returns and its references.
// Interfaces only; Visual Studio (or a host standing in for it) implements them.
using System.Collections;

namespace VsWebSite
{
    public interface VSWebSite
    {
        AssemblyReferences References { get; }
    }

    public interface AssemblyReferences : IEnumerable
    {
        int Count { get; }

        AssemblyReference Item(object index);

        void AddFromFile(string path);

        void AddFromGAC(string assemblyName);
    }

    public interface AssemblyReference
    {
        string Name { get; }

        string FullPath { get; }

        string StrongName { get; }

        void Remove();
    }
}
