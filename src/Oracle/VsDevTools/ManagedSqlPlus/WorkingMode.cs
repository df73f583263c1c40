namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Whether the script parser only splits a script into commands or hands each command on to be run
    /// </summary>
    internal enum WorkingMode
    {
        /// <summary>
        /// Parse is the zero value, so an unset mode only splits commands.
        /// </summary>
        Parse,
        ParseAndExecute
    }
}
