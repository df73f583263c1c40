namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Marks the SET AUTOTRACE system variable
    /// </summary>
    internal interface IOracleSQLPlusAutoTrace
    {
    }
}
