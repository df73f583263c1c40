namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// REM[ARK]: a comment line of a script; nothing is run
    /// </summary>
    internal class OracleSQLPlusRemarkCommand : OracleSQLPlusISQLPlusCommand
    {
        internal static string Keyword => "REM[ARK]";

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            return new OracleSQLPlusResultContainer(iSQLCommand);
        }

        internal override string GetKeywordRegex()
        {
            // The comment text after the keyword is never parsed.
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
