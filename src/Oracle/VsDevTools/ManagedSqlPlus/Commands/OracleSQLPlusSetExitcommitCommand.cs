using System;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This class contains method and properties for EXITCOMMIT command
    /// </summary>
    internal class OracleSQLPlusSetExitcommitCommand : OracleSystemVariableOnOff
    {
        private static string _KeywordRegex;
        private static Regex regex;
        private static string SET_EXITCOMMIT_COMMAND_REGEX;
        /// <summary>
        /// Initializes the static members of the OracleSQLPlusSetExitcommitCommand class.
        /// </summary>
        static OracleSQLPlusSetExitcommitCommand()
        {
            // Built once per type. After the keyword only ON or OFF is accepted, captured as group
            // "mode", followed by nothing but whitespace.
            SET_EXITCOMMIT_COMMAND_REGEX = "SET\\s+" + KeywordRegex + "\\s+(?<mode>((ON)|(OFF)))\\s*$";
            // Multiline lets $ match at any line end. IgnorePatternWhitespace ignores literal
            // spaces in the pattern, so only \s matches whitespace.
            regex = new Regex(SET_EXITCOMMIT_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }
        /// <summary>
        /// Initializes a new instance of the OracleSQLPlusSetExitcommitCommand class.
        /// </summary>
        public OracleSQLPlusSetExitcommitCommand()
        {
            // EXITCOMMIT starts on.
            this.IsOn = true;

        }

        /// <summary>
        /// Gets the variable name
        /// </summary>
        public override string Name
        {
            get { return "EXITCOMMIT"; }
        }
        /// <summary>
        /// Keyword to be used in Command Reference Page
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "EXITC[OMMIT]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetExitcommitCommand.Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }
        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // The result must be a boxed bool; any other type throws InvalidCastException.
            this.IsOn = (bool)result;
            sQLPLUSSession.SET_EXITCOMMIT = this;

        }
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
    }
}
