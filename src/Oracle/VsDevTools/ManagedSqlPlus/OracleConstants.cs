namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Punctuation of the SQL*Plus command syntax (CONNECT user/password@id, DEFINE name = value), from OracleSQLPlusConstants
    /// </summary>
    internal class OracleConstants
    {
        /// <summary>
        /// These only alias OracleSQLPlusConstants, so a value changed there changes here as well.
        /// </summary>
        internal const string SLASH = OracleSQLPlusConstants.FORWARDSLASH;
        internal const string EQUAL = OracleSQLPlusConstants.EQUAL;
        internal const string SEMI_COLON = OracleSQLPlusConstants.SEMICOLON;
    }
}
