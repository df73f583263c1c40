namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Marks the commands that run a child script (@, @@)
    /// </summary>
    internal interface IChildScript
    {
    }
}
