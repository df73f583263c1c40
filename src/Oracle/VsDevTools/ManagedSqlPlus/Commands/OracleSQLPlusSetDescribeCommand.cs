/*
 * Holds the SET DESCRIBE options DEPTH, LINENUM and INDENT. Parse turns the command text into a
 * tuple and uses null for any option that was not given. SetValues fills those nulls from the
 * session's current SET_DESCRIBE before replacing it, so omitted options keep their earlier
 * values. DEPTH ALL is stored as the maximum depth, maxValue. A delegate set in Parse tells the
 * caller where the next command starts.
 */
using System;
using System.Linq;
using System.Text;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetDescribeCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Upper limit for a numeric depth, and also the value stored for ALL.
        /// </summary>
        private int maxValue = 50;
        #region Fields

        private static string _KeywordRegex = null;

        #endregion Fields

        #region Constructors

        public OracleSQLPlusSetDescribeCommand()
        {
            // Defaults: line numbers off, indentation on, depth 1.
            this.IsLineNumOn = false;
            this.IsIndentOn = true;
            this.Depth = 1;
        }

        public OracleSQLPlusSetDescribeCommand(OracleSQLPlusSession oracleSQLPlusSession)
            : this()
        {
            // Keeps the session supplied at construction. SetValues replaces it with the session
            // that issued the SET.
            Session = oracleSQLPlusSession;
        }

        #endregion Constructors

        #region Properties

        public bool IsLineNumOn { get; set; }

        public bool IsIndentOn { get; set; }
        public override string Name
        {
            get
            {
                return "DESCRIBE";
            }
        }

        public int Depth { get; set; }

        /// <summary>
        /// Shortcut of describe system variable
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "DESC[RIBE]";
            }
        }

        /// <summary>
        /// Regex of shortcut of describe
        /// </summary>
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

        #endregion Properties

        #region Methods

        protected override void SetValues(
            OracleSQLPlusISQLCommand command, object parseResult,
            OracleSQLPlusSession sQLPLUSSession)
        {
            // The earlier values must be read from the session before this instance replaces its
            // SET_DESCRIBE at the end. The session's SET_DESCRIBE is dereferenced here, so it has
            // to be set already.
            this.Session = sQLPLUSSession;

            // default values
            int? defaultDepth = sQLPLUSSession.SET_DESCRIBE.Depth;
            bool? defaultLineNum = sQLPLUSSession.SET_DESCRIBE.IsLineNumOn;
            bool? defaultIndent = sQLPLUSSession.SET_DESCRIBE.IsIndentOn;

            Tuple<int?, bool?, bool?> results = (Tuple<int?, bool?, bool?>)parseResult;
            // For example, SET DESCRIBE LINENUM ON gives (null, true, null). Depth and indent are
            // then copied from the session's current object, and only LINENUM changes.
            this.Depth = results.Item1.HasValue ? results.Item1.Value : defaultDepth.Value;
            this.IsLineNumOn = results.Item2.HasValue ? results.Item2.Value : defaultLineNum.Value;
            this.IsIndentOn = results.Item3.HasValue ? results.Item3.Value : defaultIndent.Value;


            // Installing this instance in the session makes the new options apply to later
            // DESCRIBE output.
            sQLPLUSSession.SET_DESCRIBE = this;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            // Prints the number only when Depth is above 0 and ALL otherwise. Because ALL is
            // stored as 50, the output after SET DESCRIBE DEPTH ALL shows 50. Example output:
            // describe DEPTH 1 LINENUM OFF INDENT ON.
            result.Append("DESCRIBE".ToLowerInvariant() + OracleSQLPlusConstants.SPACE
                   + "DEPTH" + OracleSQLPlusConstants.SPACE
                   + ((this.Depth > 0) ? this.Depth.ToString() : "ALL") + OracleSQLPlusConstants.SPACE
                   + "LINENUM" + OracleSQLPlusConstants.SPACE
                   + (this.IsLineNumOn ? "ON" : "OFF") + OracleSQLPlusConstants.SPACE
                   + "INDENT" + OracleSQLPlusConstants.SPACE
                   + (this.IsIndentOn ? "ON" : "OFF"));
            return result.ToString();
        }

        /// <summary>
        /// Returns the shortcut of the describe variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult parseResult = parser .Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // Option slots are positional: slot 0 is DEPTH, slot 1 is LINENUM and slot 2 is
            // INDENT.
            string depth = parseResult.OptionResults[0].Result;

            int? depthResult = null;
            int value;
            // ALL is matched ignoring case and becomes maxValue. Text that is neither ALL nor an
            // integer leaves depthResult null, so SetValues keeps the session's depth.
            if (string.Equals(depth, "ALL", StringComparison.OrdinalIgnoreCase))
            {
                depthResult = this.maxValue;
            }
            else if (Int32.TryParse(depth, out value))
            {
                // Only the upper bound is checked here. The error reports the allowed range as 1
                // to maxValue.
                if (value > maxValue)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_NUMERIC_OPTION_OUT_OF_RANGE, this.Name.ToLowerInvariant(), value, 1, maxValue);
                }

                depthResult = value;
            }

            // Null when the option did not match. Otherwise the option's text is converted to a
            // bool by ValidateOnOffCOMMAND.
            bool? linenum = parseResult.OptionResults[1].MatchedPossibility == null ? null : OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[1].Result);
            bool? indent = parseResult.OptionResults[2].MatchedPossibility == null ? null : OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[2].Result);

            // The lambda captures parseResult, so the caller can continue at NextCommandIndex.
            GetNextCommandStartIndex = () =>
            {
                return parseResult.NextCommandIndex;
            };
            return new Tuple<int?, bool?, bool?>(depthResult, linenum, indent);
        }

        #endregion Methods
    }
}
