namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// TIMING START, SHOW, STOP or the list of timers
    /// </summary>
    internal enum TimingMode
    {
        /// <summary>
        /// NONE is the default value, and Parse leaves it when there are no tokens.
        /// </summary>
        NONE,
        START,
        SHOW,
        STOP,
        LIST
    }
}
