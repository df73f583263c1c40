/*
 * Handles SET LONG. Parse reads one integer through the shared parser and enforces the 1 to
 * 2,000,000,000 range. SetValues stores the value and registers this object as the session's LONG
 * setting, and ToString shows it unquoted. SetDefaultValue resets the value to the shared
 * SET_LONG_DEFAULT constant rather than the 80 given by the constructor.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetLongCommand : OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;
        /// <summary>
        /// Inclusive range; both ends are accepted.
        /// </summary>
        private int minimumValue = 1;
        private int maximumValue = 2000000000;
        public OracleSQLPlusSetLongCommand()
        {
            Value = 80;
        }

        public override string Name
        {
            get
            {
                return OracleSQLPlusConstants.LONG;
            }
        }

        public int Value
        {
            get;
            set;
        }

        internal static string Keyword
        {
            get
            {
                return "LONG";
            }
        }

        private static string KeywordRegex
        {
            get
            {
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

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            this.Value = (int) result;
            sQLPLUSSession.SET_LONG = this;
        }

        public override string ToString()
        {
            return OracleSQLPlusHelper.GetSingleArgumentNotQuotedMessage(this.Name, this.Value);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult result = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // int.Parse throws for text that is not an integer or exceeds the int range, so such
            // input never reaches the range check.
            int value = int.Parse(result.OptionResults[0].Result);
            // Example: 0 is below the minimum of 1 and raises the out-of-range error with the
            // lowercased name, 0, 1 and 2000000000.
            if (value < this.minimumValue || value > this.maximumValue)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_NUMERIC_OPTION_OUT_OF_RANGE,
                new object[] { this.Name.ToLowerInvariant(), value, this.minimumValue, this.maximumValue });
            }
            // Captured so the caller knows where the next command starts.
            this.GetNextCommandStartIndex = () =>
            {
                return result.NextCommandIndex;
            };
            return value;
        }

        /// <summary>
        /// Changes only this object's value; unlike SetValues, it does not register anything on the
        /// session.
        /// </summary>
        internal void SetDefaultValue()
        {
            Value = OracleSQLPlusConstants.SET_LONG_DEFAULT;
        }
    }
}
