namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET AUTOP[RINT] {ON | OFF}: whether bind variables are printed after the PL/SQL block or EXECUTE that set them
    /// </summary>
    internal class OracleSQLPlusSetAutoPrintCommand : OracleSystemVariableOnOff
    {
        public override string Name => "AUTOPRINT";

        internal static string Keyword => "AUTOP[RINT]";

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            IsOn = (bool)result;
            sQLPLUSSession.SystemVariableManager.SET_AUTOPRINT = this;
        }

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
