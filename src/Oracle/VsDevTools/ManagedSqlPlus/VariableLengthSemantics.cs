namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Length semantics given in a VARIABLE declaration: VARCHAR2(n BYTE) or VARCHAR2(n CHAR)
    /// </summary>
    internal enum VariableLengthSemantics
    {
        /// <summary>
        /// None means the declaration gave neither BYTE nor CHAR.
        /// </summary>
        None,
        Byte,
        Char
    }
}
