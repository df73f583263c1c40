namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Form of a CONNECT command: user/password, proxy user, / (OS authentication)
    /// </summary>
    internal enum OracleConnectCommandMode
    {
        /// <summary>
        /// None is the zero value, so an unset mode reads as None.
        /// </summary>
        None,
        LogOn,
        Proxy,
        SLASH
    }
}
