namespace Oracle.Management.Omo
{
    /// <summary>
    /// The kinds of schema objects that completion and DESCRIBE tell apart.
    /// </summary>
    public enum SchemaObjectType
    {
        /// <summary>
        /// Invalid is value 0, the default, so an unset field reads as Invalid.
        /// </summary>
        Invalid,
        Table,
        View,
        Column,
        Sequence,
        Synonym,
        Procedure,
        Function,
        Package,
        PackageMethod
    }
}
