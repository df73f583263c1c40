namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET SERVEROUTPUT FORMAT
    /// </summary>
    internal enum OracleSQLPlusServerOutputFormatType
    {
        /// <summary>
        /// NONE comes first, so it is zero and is the value of a field of this type that was never
        /// assigned.
        /// </summary>
        NONE,
        WRAPPED,
        WORD_WRAPPED,
        TRUNCATED
    }
}
