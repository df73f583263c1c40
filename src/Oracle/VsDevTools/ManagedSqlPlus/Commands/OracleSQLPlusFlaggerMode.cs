namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET FLAGGER levels, written as such into ALTER SESSION SET FLAGGER
    /// </summary>
    internal enum OracleSQLPlusFlaggerMode
    {
        /// <summary>
        /// These names are written into the SQL statement, so their spelling matters.
        /// </summary>
        OFF,
        ENTRY,
        INTERMEDIATE,
        FULL
    }
}
