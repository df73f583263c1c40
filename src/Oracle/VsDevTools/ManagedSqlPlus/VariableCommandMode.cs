namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// VARIABLE declaring a bind variable or displaying the declared ones
    /// </summary>
    internal enum VariableCommandMode
    {
        /// <summary>
        /// None, the zero value, stands for neither declaring nor displaying.
        /// </summary>
        None,
        Declare,
        Display
    }
}
