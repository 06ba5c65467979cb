namespace WinFormsConverter {
    /// <summary>
    /// Kinds of mapping rules a conversion node can hold.
    /// </summary>
    public enum NodeType {
        Accessor,
        PropertiesToRemove,
        SyntaxToRemove,
        MappedType,
        EnumValue,
        InheritType,
        /// <summary>A standard control offered for conversion; its mappings are its children.</summary>
        WinFormsControl,
        /// <summary>A control whose conversion needs assemblies beyond the suite's core ones.</summary>
        ExtendedWinFormsControl
    }
}
