namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET SHOWMODE: show the old value, the new one, both, or none
    /// </summary>
    internal enum ShowModeBehavior
    {
        /// <summary>
        /// Off is the first member, so it is the default value.
        /// </summary>
        Off,
        Before,
        After,
        Both
    }
}
