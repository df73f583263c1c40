namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// WHENEVER ... EXIT or CONTINUE
    /// </summary>
    internal enum OracleSQLPlusWheneverCommandMode
    {
        /// <summary>
        /// None is the zero value, so an unset mode means neither EXIT nor CONTINUE.
        /// </summary>
        None,
        Exit,
        Continue
    }
}
