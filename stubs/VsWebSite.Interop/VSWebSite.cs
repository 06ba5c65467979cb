// Stand-in for VsWebSite.Interop: the automation object of a Web Site project and its assembly
// references (called members only). A host puts its own objects behind these interfaces.
using System.Collections;

namespace VsWebSite
{
    /// <summary>
    /// The object a Web Site project's EnvDTE.Project.Object returns.
    /// </summary>
    public interface VSWebSite
    {
        AssemblyReferences References { get; }
    }

    /// <summary>
    /// The assembly references of a Web Site project.
    /// </summary>
    public interface AssemblyReferences : IEnumerable
    {
        AssemblyReference AddFromFile(string bstrPath);

        AssemblyReference AddFromGAC(string bstrAssemblyName);
    }

    /// <summary>
    /// One assembly reference of a Web Site project.
    /// </summary>
    public interface AssemblyReference
    {
        string Name { get; }

        string FullPath { get; }

        string StrongName { get; }

        void Remove();
    }
}
