namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Level a BREAK is defined on: the whole report, each row, or a column
    /// </summary>
    internal enum BreakLevel
    {
        /// <summary>
        /// COLUMN is 0, the default value of a BreakLevel.
        /// </summary>
        COLUMN,
        ROW,
        REPORT
    }
}
