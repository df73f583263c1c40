/*
 * Inserts the text after the INPUT keyword as a new line of the session's buffered command, just
 * below the current line, and then increments CurrentLineIndex. The static constructor builds the
 * command regex from the keyword pattern, and Parse pulls out the text. AppendAt splits the buffer
 * into lines, inserts the text and joins the lines back. The session's BufferedCommand is created
 * on first use, and because the index moves after each insert, repeated INPUT commands add their
 * lines in order.
 */
using Oracle.VsDevTools.ManagedSqlPlus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusInputCommand : OracleSQLPlusISQLPlusCommand
    {
        internal static string INPUT_COMMAND_REGEX;

        private static Regex regex;

        /// <summary>
        /// Reads KeywordRegex, which builds the keyword pattern lazily, and requires at least one
        /// whitespace character after the keyword. When the pattern does not match, Parse returns
        /// an empty string and an empty line is inserted.
        /// </summary>
        static OracleSQLPlusInputCommand()
        {
            INPUT_COMMAND_REGEX = OracleSQLPlusInputCommand.KeywordRegex +
                                        @"[\s]+(?<text>(.*))";            
            regex = new Regex(INPUT_COMMAND_REGEX, RegexOptions.IgnoreCase |
                                              RegexOptions.Multiline |
                                              RegexOptions.Compiled |
                                              RegexOptions.Singleline |
                                              RegexOptions.IgnorePatternWhitespace |
                                              RegexOptions.CultureInvariant);
        }

        internal static string Keyword
        {
            get
            {
                return "I[NPUT]";
            }
        }

        private static string _KeywordRegex;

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

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            var cmdBeingExecuted = OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL);
            
            string txtToInset = Parse(cmdBeingExecuted);

            // initialize buffer command if not initialized
            if (sQLPLUSSession.BufferedCommand == null)
            {
                // Creates the buffer on an INPUT when none exists, so INPUT can start a new
                // buffer.
                sQLPLUSSession.BufferedCommand = new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_USERDEFINED, OracleSQLPlusStmtSubType.G_S_UNKNOWN, OracleSQLPlusStmtResultType.G_R_UNKNOWN, true);
            }

            // add text after the current line
            var bufferedCommand = sQLPLUSSession.BufferedCommand;
            bufferedCommand.ModifiedSQL = 
                AppendAt(bufferedCommand.ModifiedSQL, sQLPLUSSession.CurrentLineIndex, txtToInset);
            
            sQLPLUSSession.BufferedCommand = bufferedCommand;
            sQLPLUSSession.CurrentLineIndex++;
            
            // The returned container is built from the INPUT command itself, not from the buffer.
            return new OracleSQLPlusResultContainer(iSQLCommand);
        }

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusInputCommand.KeywordRegex;
        }

        #region AddModifyBufferedCommands

        /// <summary>
        /// Inserts text as the line after lineNumberToAppendAt, or appends it when that position is
        /// at or past the end; an empty buffer becomes just the text. Lines 'a', 'b', 'c' with
        /// index 0 give 'a', 'x', 'b', 'c'; with index 2 the text goes last.
        /// </summary>
        private string AppendAt(string commandText, int lineNumberToAppendAt, string text)
        {
            string newCommandTest = string.Empty;
            if (!string.IsNullOrEmpty(commandText))
            {
                List<string> lines = OracleSQLPlusHelper.SplitTextOnNewLine(commandText, false, true).ToList();
                if ((lineNumberToAppendAt + 1) >= lines.Count)
                {
                    lines.Add(text);
                }
                else
                {
                    lines.Insert(lineNumberToAppendAt + 1, text);
                }
                newCommandTest = OracleSQLPlusHelper.JoinTheLinesUsingNewLine(lines, true);
            }
            else
            {
                newCommandTest = text;
            }

            return newCommandTest;
        }

        #endregion

        // Example of argument value of input command with value of the text group displayed in [] brackets
        // Example: input select * from  
        // text [select * from]
        private string Parse(string commandText)
        {
            // Returns everything after the keyword and its whitespace, across lines because of
            // Singleline, or an empty string when there is no match.
            string Separator = string.Empty;
            var match = regex.Match(commandText);
            if (match != null && match.Success)
            {
                Separator = match.Groups["text"].Value;
            }

            return Separator;
        }
    }
}
