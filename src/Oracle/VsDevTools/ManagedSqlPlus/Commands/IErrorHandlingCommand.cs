namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// What happens on an error: WHENEVER ... EXIT or CONTINUE, with its transaction action
    /// </summary>
    internal interface IErrorHandlingCommand
    {
        /// <summary>
        /// COMMIT, ROLLBACK or nothing
        /// </summary>
        OracleSQLPlusWheneverCommandAction Action { get; }

        /// <summary>
        /// Carries the action out and returns its message
        /// </summary>
        string Handle();
    }
}
