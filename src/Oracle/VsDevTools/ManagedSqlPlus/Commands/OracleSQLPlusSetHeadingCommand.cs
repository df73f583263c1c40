/*
 * Implements SET HEADING as a plain on/off variable that starts on. SetValues expects a boxed bool
 * and stores this instance on the session under SET_COL_HEADING, while keyword matching uses a
 * lazily built, shared pattern.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This class contains property and methods for SET HEADING command support
    /// </summary>
    internal class OracleSQLPlusSetHeadingCommand : OracleSystemVariableOnOff
    {
        private static string _KeywordRegex;
        /// <summary>
        /// Initializes a new instance of the OracleSQLPlusSetHeadingCommand class .
        /// </summary>
        public OracleSQLPlusSetHeadingCommand()
        {
            IsOn = true;
        }

        /// <summary>
        /// Gets the Command name
        /// </summary>
        public override string Name
        {
            get { return OracleSQLPlusConstants.HEADING; }
        }
        internal static string Keyword
        {
            get
            {
                return "HEA[DING]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                // A null or empty cache rebuilds the pattern from Keyword on the next read.
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetHeadingCommand.Keyword);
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
            // Unboxing cast: any result that is not a bool throws InvalidCastException.
            IsOn = (bool)result;
            sQLPLUSSession.SET_COL_HEADING = this;
        }
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
    }
}
