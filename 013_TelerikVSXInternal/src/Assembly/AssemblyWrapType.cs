namespace Telerik.VSX.Internal.Assembly
{
    /// <summary>
    /// How an assembly is loaded: from a file (a path or code base), or by its full name from the
    /// global assembly cache. The other names are the ones the callers use for the same two kinds.
    /// </summary>
    public enum AssemblyWrapType
    {
        Path = 0,
        Gac = 1,

        CodeBase = Path,
        RegularAssembly = Path,
        Global = Path,

        FullAssemblyName = Gac,
        Net = Gac,
        NetAssembly = Gac
    }
}
