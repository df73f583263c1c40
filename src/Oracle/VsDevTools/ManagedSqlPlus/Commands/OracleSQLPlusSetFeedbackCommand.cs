/*
 * Implements SET FEEDBACK, holding an on flag and a record-count threshold that start as on and 6.
 * Parse reads one option that may be ON, OFF, 0 or a number. SetValues copies the resulting (on,
 * count) pair onto this instance and stores it on the session as SET_FEEDBACK. ToString and
 * StoreString render the current value.
 */
using System;
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This class contains property and methods for SET FEEDBACK command support
    /// </summary>
    internal class OracleSQLPlusSetFeedbackCommand : OracleSQLPlusISystemVariable
    {
        private int m_RecordCount;
        private static string _KeywordRegex;

        /// <summary>
        /// Initializes a new instance of the OracleSQLPlusSetFeedbackCommand class.
        /// </summary>
        public OracleSQLPlusSetFeedbackCommand()
        {
            IsOn = true;
            RecordCount = 6;
        }
        /// <summary>
        /// Gets or sets the Feedback is On or Off
        /// </summary>
        public bool IsOn { get; set; }

        /// <summary>
        /// Name representation of SET FEEDBACK COMMAND
        /// </summary>
        public override string Name
        {
            get { return OracleSQLPlusConstants.FEEDBACK; }
        }

        /// <summary>
        /// Gets or sets RecordCount
        /// </summary>
        public int RecordCount
        {
            get { return m_RecordCount; }
            set
            {
                m_RecordCount = value;
            }
        }

        internal static string Keyword
        {
            get
            {
                return "FEED[BACK]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetFeedbackCommand.Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }

        /// <summary>
        /// This method sets the session properties of Set FEEDBACK command
        /// </summary>
        /// <param name="parseResult"></param>
        /// <param name="sQLPLUSSession"></param>
        protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
        {
            Tuple<bool, int> result = (Tuple<bool, int>)parseResult;
            this.IsOn = result.Item1;
            this.RecordCount = result.Item2;
            sQLPLUSSession.SET_FEEDBACK = this;
        }

        /// <summary>
        /// Displays the value of FEEDBACK variable in the session
        /// </summary>
        public override string ToString()
        {
            string feedBackCommandString = string.Empty;
            if (IsOn)
                feedBackCommandString = string.Format(OracleSQLPlusConstants.SET_FEEDBACK_ON_MESSAGE, this.Name.ToLowerInvariant(), RecordCount);
            else
                feedBackCommandString = string.Format("{0} {1}", this.Name.ToLowerInvariant(), OracleSQLPlusConstants.OFF);
            return feedBackCommandString;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }


        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {

            OracleSQLPlusCommandParser optionparser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult parseResult = optionparser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // Text equal to 0 is rewritten to OFF before validation, so SET FEEDBACK 0 turns
            // feedback off.
            if (string.Equals(parseResult.OptionResults[0].Result.Trim(), OracleSQLPlusConstants.ZERO, StringComparison.OrdinalIgnoreCase))
            {
                parseResult.OptionResults[0].Result = OracleSQLPlusConstants.OFF;
            }
            // Null means the text was neither ON nor OFF and is parsed as a count, so SET FEEDBACK
            // 10 gives (true, 10).
            bool? isOn = OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[0].Result);
            // ON and OFF leave the count at 1, so SET FEEDBACK ON replaces an earlier count such
            // as 10 with 1 when SetValues runs.
            int recordCount = 1;
            if (!isOn.HasValue)
            {
                // int.Parse throws FormatException for non-numeric text and OverflowException for
                // values outside the Int32 range.
                recordCount = int.Parse(parseResult.OptionResults[0].Result.ToString());
                isOn = true;
            }
            this.GetNextCommandStartIndex = (() => parseResult.NextCommandIndex);
            return new Tuple<bool, int>(isOn.GetValueOrDefault(), recordCount);
        }

        internal override string StoreString
        {
            // When on, the line carries the numeric count rather than ON; when off, it carries
            // OFF.
            get { return string.Format("set {0} {1}",this.Name.ToLowerInvariant(),this.IsOn ? RecordCount.ToString() : OracleSQLPlusConstants.OFF.ToUpperInvariant()); }
        }
    }
}
