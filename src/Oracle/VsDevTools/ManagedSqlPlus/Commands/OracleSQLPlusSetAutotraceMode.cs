namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET AUTOTRACE modes
    /// </summary>
    internal enum OracleSQLPlusSetAutotraceMode
    {
        /// <summary>
        /// ToMode returns NONE for empty or unrecognised mode text.
        /// </summary>
        NONE,
        OFF,
        ON,
        TRACEONLY
    }
}
