namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Lines LIST shows; the names are the groups of the LIST regular expression
    /// </summary>
    internal enum OracleSQLPlusListingMode
    {
        /// <summary>
        /// None is zero, so it is the value of an unset field; the other names must stay equal to
        /// their LIST regular expression groups.
        /// </summary>
        None,
        linenumber,
        linenumberNtoM,
        linenumberNtoCurrent,
        linenumberNtoLast,
        linenumberCurrentToN,
        linenumberCurrentToLast,
        lastLine,
        lastLineWithEnd,
        currentLine,
        allLines
    }
}
