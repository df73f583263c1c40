namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// DEFINE name = value, DEFINE name (shows it) or DEFINE alone (lists all)
    /// </summary>
    internal enum OracleSQLPlusDefineCommandMode
    {
        /// <summary>
        /// Listed first, so it is the enum's default value.
        /// </summary>
        None,
        ValueCheck,
        Assignment
    }
}
