namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET SQLCASE
    /// </summary>
    internal enum OracleSQLPlusSQLCase
    {
        /// <summary>
        /// NONE is zero, so it is the value of an unset field.
        /// </summary>
        NONE,
        MIXED,
        LOWER,
        UPPER
    }
}
