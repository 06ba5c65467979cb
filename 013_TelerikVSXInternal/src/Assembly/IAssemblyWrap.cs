namespace Telerik.VSX.Internal.Assembly
{
    /// <summary>
    /// An assembly known by its load information: its name, how it is loaded and whether it is a
    /// trial build.
    /// </summary>
    public interface IAssemblyWrap
    {
        System.Reflection.AssemblyName AssemblyName { get; }

        string LoadInformation { get; }

        AssemblyWrapType Type { get; }

        bool Trial { get; }
    }
}
