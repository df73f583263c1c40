namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SPOOL file CRE[ATE], REP[LACE] or APP[END]
    /// </summary>
    internal enum OracleSQLPlusSpoolCommandFileMode
    {
        /// <summary>
        /// CREATE has value 0, so it is the default mode.
        /// </summary>
        CREATE,
        REPLACE,
        APPEND
    }
}
