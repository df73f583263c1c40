/*
 * Implements APPEND. Parse takes the text after the keyword, doubled semicolons are collapsed, and
 * the text is added to the end of one line of the session's buffered command. That line is the
 * session's CurrentLineIndex, or the last line when the index is -1. A missing buffer is created
 * first, and an empty one simply takes the text. The buffer is written back to the session and the
 * changed line is echoed.
 */
using System;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Command to append text to SQL*Plus buffer
    /// </summary>
    internal class OracleSQLPlusAppendCommand : OracleSQLPlusISQLPlusCommand
    {
        #region Declarations

        private static string _KeywordRegex;

        private static string APPEND_COMMAND_REGEX;

        // Append <text>
        private static Regex regex;

        #endregion Declarations

        #region Public Methods

        static OracleSQLPlusAppendCommand()
        {
            // The first branch takes exactly one whitespace as the separator, so "A  x" (two
            // spaces) appends " x" with its leading space. The second branch matches the bare
            // keyword and leaves text empty.
            APPEND_COMMAND_REGEX = (KeywordRegex + "((\\s(?<text>(.+)))|(\\s*$))");
            regex = new Regex(APPEND_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }
        #endregion Public Methods

        #region Properties

        internal static string Keyword
        {
            get { return "A[PPEND]"; }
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

        #endregion Properties

        #region Methods

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            OracleSQLPlusISQLCommand bufferCommand = sQLPLUSSession.BufferedCommand;
            OracleSQLPlusIResultContainer resultContainer = new OracleSQLPlusResultContainer(string.Empty);
            // Allocate new buffer, if not existing
            if (bufferCommand == null)
            {
                bufferCommand = new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_USERDEFINED, OracleSQLPlusStmtSubType.G_S_UNKNOWN, OracleSQLPlusStmtResultType.G_R_UNKNOWN, true);
            }

            // Start: Parsing Section
            string textToAppend = Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
            // Collapses each ";;" to ";", so "end;;" becomes "end;".
            textToAppend = ProcessSemiColonOccurence(textToAppend);

            // End: Parsing Section

            // Start: Execute Section

            string currentLineText = string.Empty;
            if (!string.IsNullOrEmpty(bufferCommand.ModifiedSQL))
            {
                // The buffer is split into lines so that one line can be extended in place and
                // then rejoined.
                string[] bufferCommandTexts = OracleSQLPlusHelper.SplitTextOnNewLine(bufferCommand.ModifiedSQL, false, true);
                if (bufferCommandTexts.Length != 0)
                {
                    // CurrentLineIndex is zero-based, and the echo prints it plus one: index 2
                    // shows as "  3* " followed by the updated line.
                    if (sQLPLUSSession.CurrentLineIndex != -1) // Line specified for appending
                    {
                        bufferCommandTexts[sQLPLUSSession.CurrentLineIndex] = bufferCommandTexts[sQLPLUSSession.CurrentLineIndex] + textToAppend;
                        currentLineText = bufferCommandTexts[sQLPLUSSession.CurrentLineIndex];
                    }
                    else
                    {
                        bufferCommandTexts[bufferCommandTexts.Length - 1] = bufferCommandTexts[bufferCommandTexts.Length - 1] + textToAppend;
                        currentLineText = bufferCommandTexts[bufferCommandTexts.Length - 1];
                    }

                    bufferCommand.ModifiedSQL = OracleSQLPlusHelper.JoinTheLinesUsingNewLine(bufferCommandTexts, true);
                    resultContainer = new OracleSQLPlusResultContainer(string.Format("  {0}* {1}", sQLPLUSSession.CurrentLineIndex + 1, currentLineText));
                }
            }
            else
            {
                // An empty buffer just takes the text; the result stays an empty container, so
                // nothing is echoed.
                bufferCommand.ModifiedSQL = textToAppend;
                currentLineText = textToAppend;
            }

            // Written back every time, so a buffer created above becomes the session's buffer.
            sQLPLUSSession.BufferedCommand = bufferCommand;
            // Result'll be current line buffer text
            return resultContainer;
            // End: Execute Section
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// The method , parses the text and sets up the required settings for Append command 
        /// </summary>
        /// <param name="commandText"></param>
        private static string Parse(string commandText)
        {
            string textToAppend = string.Empty;
            Match match = regex.Match(commandText);
            if (match != null && match.Success)
            {
                textToAppend = match.Groups["text"].Value;
                // A bare "APPEND" reaches here with an empty text group and is reported as nothing
                // to append. Text that does not match at all gets the syntax error.
                if (string.IsNullOrEmpty(textToAppend))
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.NOTHING_TO_APPEND, null);
                }
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.APPEND_COMMAND_SYNTAX_ERROR, null);
            }

            return textToAppend;
        }

        private static string ProcessSemiColonOccurence(string text)
        {
            return text.Replace(";;", ";");
        }
        #endregion Methods
    }
}
