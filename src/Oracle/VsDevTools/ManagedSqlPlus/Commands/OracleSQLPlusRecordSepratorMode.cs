namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET RECSEP: a record separator after wrapped rows, after each row, or none
    /// </summary>
    internal enum OracleSQLPlusRecordSepratorMode
    {
        /// <summary>
        /// WRAP is zero, so it is the value of an unset field.
        /// </summary>
        WRAP,
        EACH,
        OFF
    }
}
