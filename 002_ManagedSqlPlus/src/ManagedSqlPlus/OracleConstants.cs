namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Punctuation of the SQL*Plus command syntax (CONNECT user/password@id, DEFINE name = value)
    /// </summary>
    internal class OracleConstants
    {
        internal const string SLASH = "/";
        internal const string EQUAL = "=";
        internal const string SEMI_COLON = ";";
    }
}
