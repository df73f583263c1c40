namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET XQUERY NODE values
    /// </summary>
    internal enum NodeValue
    {
        /// <summary>
        /// BYVALUE is the zero value, so an unset NodeValue reads as BYVALUE, not DEFAULT.
        /// </summary>
        BYVALUE,
        BYREFERENCE,
        DEFAULT
    }
}
