/*
 * Represents the SQL*Plus VERIFY setting as a single on/off flag that starts on. SetValues applies
 * the boolean from a parsed SET command and makes this instance the session's current verify
 * setting.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SQLPlus verify class
    /// </summary>
    internal class OracleSQLPlusSetVerifyCommand : OracleSystemVariableOnOff
    {
        private static string _KeywordRegex;

        #region Properties
        public OracleSQLPlusSetVerifyCommand()
        {
            IsOn = true;
        }
        public override string Name
        {
            get
            {
                return "VERIFY";
            }
        }
        internal static string Keyword
        {
            get
            {
                return "VER[IFY]";
            }
        }

        private static string KeywordRegex
        {
            get
            {
                // The pattern is rebuilt whenever the cached value is null or empty, so assigning
                // an empty string through the setter forces it to be generated again.
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }

                return _KeywordRegex;
            }

            set
            {
                _KeywordRegex = value;
            }
        }
        #endregion


        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // The parse result must be a boxed bool, or this cast throws.
            IsOn = (bool)result;
            sQLPLUSSession.SET_VERIFY = this;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
    }
}
