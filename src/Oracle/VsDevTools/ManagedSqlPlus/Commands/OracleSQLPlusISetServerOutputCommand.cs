namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// The SET SERVEROUTPUT settings the output of DBMS_OUTPUT is formatted with
    /// </summary>
    internal interface OracleSQLPlusISetServerOutputCommand
    {
        /// <summary>
        /// SIZE, null for UNLIMITED
        /// </summary>
        int? Size { get; }

        /// <summary>
        /// FORMAT
        /// </summary>
        OracleSQLPlusServerOutputFormatType Format { get; }
    }
}
