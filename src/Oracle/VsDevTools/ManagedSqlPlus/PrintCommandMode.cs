namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// PRINT of all bind variables or of the named ones
    /// </summary>
    internal enum PrintCommandMode
    {
        /// <summary>
        /// All is the zero value and so the default of an unset field.
        /// </summary>
        All,
        Specific
    }
}
