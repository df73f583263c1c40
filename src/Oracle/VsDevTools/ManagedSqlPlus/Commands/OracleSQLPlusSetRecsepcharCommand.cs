/*
 * Handles SET RECSEPCHAR. Parse returns the option text from the shared parser unchecked.
 * SetValues stores it and registers this object as the session's RECSEPCHAR setting, and
 * GetRecordSeperatorCharacter hands its first character to the record separator code. ToString
 * shows the value in hex form, while StoreString writes a quoted set command.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetRecsepcharCommand : OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;
        public OracleSQLPlusSetRecsepcharCommand()
        {
            // Defaults to a single space.
            RecordSeperatorChar = OracleSQLPlusConstants.SPACE.ToString();
        }

        public override string Name
        {
            get
            {
                return "RECSEPCHAR";
            }
        }

        /// <summary>
        /// Stored as text; GetRecordSeperatorCharacter uses only its first character.
        /// </summary>
        public string RecordSeperatorChar
        {
            get;
            set;
        }

        internal static string Keyword
        {
            get
            {
                return "RECSEPCHAR";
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
            string recordseperatorchar = (string)result;
            this.RecordSeperatorChar = recordseperatorchar;
            sQLPLUSSession.SET_RECSEPCHAR = this;
        }

        public override string ToString()
        {
            return OracleSQLPlusHelper.GetShowCommandHexFormatMessage(this.Name, this.RecordSeperatorChar);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        internal char GetRecordSeperatorCharacter()
        {
            // Null or empty text falls back to a space, so a separator line can still be built.
            if (string.IsNullOrEmpty(RecordSeperatorChar))
            {
                return OracleSQLPlusConstants.SPACE;
            }
            // Example: "=-" gives '='; the remaining characters are ignored.
            return RecordSeperatorChar[0];
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult result = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // Taken as returned, so longer text is accepted; only its first character counts when
            // separators are built.
            string recordSeperator = result.OptionResults[0].Result;
            this.GetNextCommandStartIndex = () =>
            {
                return result.NextCommandIndex;
            };
            return recordSeperator;
        }
        internal override string StoreString
        {
            get
            {
                // Example: with "*" stored, this yields set recsepchar "*"; the keyword is
                // lowercased from RECSEPCHAR.
                return string.Format("set {0} \"{1}\"", Keyword.ToLowerInvariant(), RecordSeperatorChar);
            }
        }
    }
}
