namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Transaction action of EXIT, WHENEVER ... EXIT and WHENEVER ... CONTINUE
    /// </summary>
    internal enum OracleSQLPlusWheneverCommandAction
    {
        /// <summary>
        /// NONE is the zero value, so an unset field reads as NONE.
        /// </summary>
        NONE,
        COMMIT,
        ROLLBACK
    }
}
