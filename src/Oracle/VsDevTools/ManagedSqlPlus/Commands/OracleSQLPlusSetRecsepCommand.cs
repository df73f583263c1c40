/*
 * Handles SET RECSEP and applies its mode to output records. Parse turns the option text into a
 * record separator mode. SetValues stores the mode, registers this object on the session and keeps
 * a reference to that session. AppendRecordSeprator decides for each record whether a separator
 * line follows it. That line is the session's RECSEPCHAR character repeated LINESIZE times, so
 * both settings must exist on the session when records are formatted.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetRecsepCommand : OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;
        public OracleSQLPlusSetRecsepCommand()
        {
            // WRAP is the default, so separators follow only records that IsMultiLine reports as
            // spanning more than one line.
            RecordSeperatorMode = OracleSQLPlusRecordSepratorMode.WRAP;
        }

        public override string Name
        {
            get
            {
                return "RECSEP";
            }
        }

        public OracleSQLPlusRecordSepratorMode RecordSeperatorMode
        {
            get;
            set;
        }

        internal static string Keyword
        {
            get
            {
                return "RECSEP";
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
            OracleSQLPlusRecordSepratorMode mode = (OracleSQLPlusRecordSepratorMode)result;
            RecordSeperatorMode = mode;
            sQLPLUSSession.SET_RECSEP = this;
            // The session is kept on this object as well as having this object registered on it.
            this.Session = sQLPLUSSession;
        }

        public override string ToString()
        {
            // Example: the default renders as "recsep WRAP", with the name lowercased and the mode
            // in its enum form.
            return string.Format("{0} {1}", Name.ToLowerInvariant(), RecordSeperatorMode.ToString());
        }

        internal string AppendRecordSeprator(string recordContent, OracleSQLPlusSession session)
        {
            string formattedRecord = string.Empty;
            string returnRecord = string.Empty;

            // The session argument, not the stored Session, supplies the line size and separator
            // character.
            switch (this.RecordSeperatorMode)
            {
                case OracleSQLPlusRecordSepratorMode.OFF:
                    {
                        // OFF returns the record unchanged.
                        formattedRecord = recordContent;
                        break;
                    }
                case OracleSQLPlusRecordSepratorMode.WRAP:
                    {
                        // Example: with LINESIZE 80 and RECSEPCHAR "-", a record that IsMultiLine
                        // flags gets a new line and 80 dashes appended; a record that fits is
                        // returned as is.
                        if (OracleSQLPlusHelper.IsMultiLine(session.SET_LINE_SIZE.LINE_SIZE, recordContent))
                        {
                            returnRecord = new string(session.SET_RECSEPCHAR.GetRecordSeperatorCharacter(), session.SET_LINE_SIZE.LINE_SIZE);
                            formattedRecord = recordContent + Environment.NewLine + returnRecord;
                        }
                        else
                        {
                            formattedRecord = recordContent;
                        }
                        break;
                    }
                case OracleSQLPlusRecordSepratorMode.EACH:
                    {
                        // EACH appends the same separator line after every record, whatever its
                        // length.
                        returnRecord = new string(session.SET_RECSEPCHAR.GetRecordSeperatorCharacter(), session.SET_LINE_SIZE.LINE_SIZE);
                        formattedRecord = recordContent + Environment.NewLine + returnRecord;
                        break;
                    }
            } 
            return formattedRecord;
            
        }
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult result = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // "WRAPPED", trimmed and in any case, is accepted as WRAP; other text goes to a
            // case-insensitive Enum.Parse, which throws for names the mode enum does not define.
            OracleSQLPlusRecordSepratorMode recordSepratorMode = string.Equals(result.OptionResults[0].Result.Trim(), "WRAPPED", StringComparison.OrdinalIgnoreCase) ? OracleSQLPlusRecordSepratorMode.WRAP : (OracleSQLPlusRecordSepratorMode)Enum.Parse(typeof(OracleSQLPlusRecordSepratorMode), result.OptionResults[0].Result, true);
            this.GetNextCommandStartIndex = () =>
            {
                return result.NextCommandIndex;
            };
            return recordSepratorMode;
        }
    }
}
