namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// What CLEAR clears
    /// </summary>
    internal enum ClearMode
    {
        /// <summary>
        /// Breaks is 0, the default value of a ClearMode.
        /// </summary>
        Breaks,
        Buffer,
        Columns,
        Computes,
        Screen,
        SQL,
        Timing
    }
}
