namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET XQUERY ORDERING values
    /// </summary>
    internal enum OrderingValue
    {
        /// <summary>
        /// UNORDERED is first, so it is the zero value of an unset field.
        /// </summary>
        UNORDERED,
        ORDERED,
        DEFAULT
    }
}
