/*
 * Handles SET NULL. Parse takes the single option text from the shared command parser without any
 * checks. SetValues stores it as NullText and registers this object as the session's NULL setting.
 * ToString shows the text in quotes, so the empty default appears as an empty quoted value.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetNULLCommand : OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;
        public OracleSQLPlusSetNULLCommand()
        {
            // Stays empty until a SET NULL command supplies text.
            NullText = string.Empty;
        }
        public override string Name
        {
            get
            {
                return "NULL";
            }
        }

        /// <summary>
        /// Text shown for null values; holds whatever the parser returned, unchanged.
        /// </summary>
        public string NullText { get; set; }

        internal static string Keyword
        {
            get
            {
                return "NULL";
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
            this.NullText = (string)result;
            sQLPLUSSession.SET_NULL = this;
        }

        public override string ToString()
        {
            return OracleSQLPlusHelper.GetSingleArgumentQuotedMessage(this.Name, this.NullText);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult result = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // No validation or trimming is done; the parser's first option result is returned as
            // is.
            string nullText = result.OptionResults[0].Result;
            // Captured so the caller resumes at the parser's reported next-command index.
            this.GetNextCommandStartIndex = () =>
            {
                return result.NextCommandIndex;
            };
            return nullText;
        }
    }
}
