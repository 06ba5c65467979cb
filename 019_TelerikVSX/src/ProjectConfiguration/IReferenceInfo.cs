using System.Reflection;

namespace Telerik.VSX.ProjectConfiguration
{
    /// <summary>
    /// What a reference-removal check sees of an existing project reference: its name and, when it
    /// resolves to a valid assembly, that assembly's name.
    /// </summary>
    public interface IReferenceInfo
    {
        string ReferenceName { get; }

        AssemblyName GetAssemblyName();
    }
}
