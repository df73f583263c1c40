namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Handler of a UI operation of the session (output, user input) registered with the UI service
    /// </summary>
    internal delegate void OracleSQLPlusUIOperation<TResult, TArgs>(object sender, OracleSQLPlusUIOperationArgs<TResult, TArgs> e);
}
