namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Lines DEL deletes; the names are the groups of the DEL regular expression
    /// </summary>
    internal enum OracleSQLPlusDelMode
    {
        /// <summary>
        /// None is zero, so it is the value of an unset field; the other names must stay equal to
        /// their DEL regular expression groups.
        /// </summary>
        None,
        linenumber,
        linenumberNtoM,
        linenumberNtoCurrent,
        linenumberNtoLast,
        linenumberCurrentToN,
        linenumberCurrentToLast,
        lastLine,
        currentLine
    }
}
