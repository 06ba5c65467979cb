using System.Reflection;

namespace Telerik.VSX.ProjectConfiguration
{
    /// <summary>
    /// An assembly reference of a project.
    /// </summary>
    public interface IReferenceInfo
    {
        string ReferenceName { get; }

        AssemblyName GetAssemblyName();
    }
}
