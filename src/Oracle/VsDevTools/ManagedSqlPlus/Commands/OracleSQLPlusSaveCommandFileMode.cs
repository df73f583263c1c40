namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SAVE / STORE file CRE[ATE], REP[LACE] or APP[END]
    /// </summary>
    internal enum OracleSQLPlusSaveCommandFileMode
    {
        /// <summary>
        /// CREATE comes first, so it is zero and is the value of a field of this type that was
        /// never assigned.
        /// </summary>
        CREATE,
        REPLACE,
        APPEND
    }
}
