namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Kind of value a SET system variable takes
    /// </summary>
    internal enum SET_COMMAND_TYPE
    {
        /// <summary>
        /// ON_OFF is the zero value, the default for an unset field.
        /// </summary>
        ON_OFF,
        ON_OFF_CHARACTER
    }
}
