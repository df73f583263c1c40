namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// NONE is declared first, so a zero or default value means no exception was recorded.
    /// </summary>
    internal enum OracleSQLPlusExceptionType
    {
        /// <summary>
        /// Default value to denote no exception
        /// </summary>
        NONE,
        /// <summary>
        /// Command may have SQL Plus defined commands eg. connect
        /// </summary>
        SQLPLUS,
        /// <summary>
        /// Command may be directly executed as a sql command eg. select * from dual
        /// </summary>
        SQL,
        /// <summary>
        /// Command may have OS commands
        /// </summary>
        OSERRORS,
        UNKOWN,
        UNSUPPORTED
    }
}
