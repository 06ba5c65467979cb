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
        InheritType
    }
}
