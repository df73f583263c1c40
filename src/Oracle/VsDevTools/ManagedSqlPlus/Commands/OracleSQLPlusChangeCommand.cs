/*
 * Handles the CHANGE command and the bare line-number command against the session's buffered SQL.
 * A static regex accepts either 'C[HANGE] <sep>old<sep>new<sep>' or '<n> [text]'. Execute then
 * takes one of three paths: replace text on the current line, make line n current, or replace or
 * insert line n. Each editing path splits the buffer into lines, edits the list, joins it back
 * into ModifiedSQL and updates the session's CurrentLineIndex. The result holds the affected line
 * as '  n* text', or an empty string when a line is set by number.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusChangeCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// Built once in the static constructor and shared by all instances.
        /// </summary>
        internal static Regex changeCommandRegex = null;

        static string CHANGE_COMMAND_REGULAREXPRESSION;


        private static string _KeywordRegex = null;

        internal static String Keyword
        {
            get
            {
                return "C[HANGE]";
            }
        }

        /// <summary>
        /// Generated from Keyword on first read and cached; assigning null or an empty value forces
        /// regeneration.
        /// </summary>
        static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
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

        static OracleSQLPlusChangeCommand()
        {
            // The separator is whatever single character follows the keyword and optional
            // whitespace. The alternatives try old and new text with a closing separator, then
            // without it, then old text with a separator, then old text alone; oldtext is lazy, so
            // the first separator ends it. The second top-level branch matches a bare line number,
            // such as '3' or '3 select 1 from dual'. IgnorePatternWhitespace makes literal spaces
            // and line breaks in the pattern insignificant.
            CHANGE_COMMAND_REGULAREXPRESSION = @"(" + KeywordRegex + @"(\b[\s]*
(?<commandArgs>(?<sepchar>(.))
(
(?<oldtext>(.*?))(\k<sepchar>)(?<newtext>(.*))(\k<sepchar>) |
(?<oldtext>(.*?))(\k<sepchar>)(?<newtext>(.*)) |
(?<oldtext>(.*?))(\k<sepchar>) |
(?<oldtext>(.*))
)))?)
| ((?<linenum>(\d{1,10}))([\s]+(?<newlinetext>(.+)))?)";
            changeCommandRegex = new Regex(CHANGE_COMMAND_REGULAREXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }


        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            var changeSpec = Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
            string oldText = changeSpec.Item1;
            string newText = changeSpec.Item2;
            string lineNumber = changeSpec.Item3;
            string linetext = changeSpec.Item4;
            string optionalText = changeSpec.Item5;

            string changedLine = string.Empty;

            // An empty line number means the separator form of CHANGE was used.
            if (String.IsNullOrWhiteSpace(lineNumber))
            {
                //change comand is used
                if (sQLPLUSSession.BufferedCommand == null)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_NOTHING_TO_CHANGE);
                }

                // commandArgs includes the separator, so '/' alone (length 1) carries no old text
                // and is rejected.
                if (optionalText.Trim().Length <= 1)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_INVALID_CHANGE_STRING);
                }

                List<String> cmdLines = new List<String>(OracleSQLPlusHelper.SplitTextOnNewLine(sQLPLUSSession.BufferedCommand.ModifiedSQL, false, true));

                // CurrentLineIndex must point inside the buffer; a negative or too-large index is
                // reported as nothing to change.
                if (sQLPLUSSession.CurrentLineIndex >= 0 && cmdLines.Count > sQLPLUSSession.CurrentLineIndex)
                {
                    var escapedRegex = System.Text.RegularExpressions.Regex.Escape(oldText);
                    // Escaping first makes the old text literal, then the escaped '...' becomes a
                    // (.*) wildcard. Example: old text 'emp...where' on the line 'select * from
                    // emp e where x' matches 'emp e where', and new text 'dept' gives 'select *
                    // from dept x'.
                    var regExString = escapedRegex.Replace(System.Text.RegularExpressions.Regex.Escape("..."), "(.*)");
                    Regex oldTextRegex = new Regex(regExString, RegexOptions.IgnoreCase);
                    var match = oldTextRegex.Match(cmdLines[sQLPLUSSession.CurrentLineIndex]);
                    if (match != null && match.Success == true)
                    {
                        // Replaces only the first match (count 1), ignoring case, and only on the
                        // current line.
                        cmdLines[sQLPLUSSession.CurrentLineIndex] = oldTextRegex.Replace(cmdLines[sQLPLUSSession.CurrentLineIndex], newText, 1);
                        sQLPLUSSession.BufferedCommand.ModifiedSQL = OracleSQLPlusHelper.JoinTheLinesUsingNewLine(cmdLines);
                    }
                    else
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_STRING_NOT_FOUND);
                    }
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_NOTHING_TO_CHANGE);
                }
                // Echoes the edited line with its 1-based number; index 1 prints '  2* ...'.
                changedLine = String.Format("  {0}* {1}", sQLPLUSSession.CurrentLineIndex + 1, cmdLines[sQLPLUSSession.CurrentLineIndex]);
            }
            else if (String.IsNullOrWhiteSpace(linetext))
            {
                // A number with no text selects that line as current, which requires an existing
                // buffer.
                if (sQLPLUSSession.BufferedCommand == null)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_NO_LINES_IN_SQL_BUFFER);
                }
                //line number is mentioned
                List<String> cmdLines = new List<String>(OracleSQLPlusHelper.SplitTextOnNewLine(sQLPLUSSession.BufferedCommand.ModifiedSQL, false, true));

                int line;
                if (int.TryParse(lineNumber, out line))
                {
                    // Valid numbers run from 1 to the line count.
                    if ((line <= 0 || line > cmdLines.Count))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_INVALID_LINE_NUMBER);
                    }
                }

                sQLPLUSSession.CurrentLineIndex = line - 1;

                changedLine = String.Format("  {0}* {1}", line, cmdLines[sQLPLUSSession.CurrentLineIndex]);
            }
            else
            {
                // A number plus text creates an empty buffer if none exists, so lines can be added
                // even when no SQL has been entered.
                if (sQLPLUSSession.BufferedCommand == null)
                {
                    sQLPLUSSession.BufferedCommand = new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_USERDEFINED, OracleSQLPlusStmtSubType.G_S_UNKNOWN, OracleSQLPlusStmtResultType.G_R_UNKNOWN);
                }

                int line;
                // Out-of-range numbers are not errors here. Zero or less inserts at the top and
                // moves the current index down one to stay on the same text. A number past the end
                // appends and makes the new last line current.
                if (int.TryParse(lineNumber, out line))
                {
                    List<String> cmdLines;
                    if (!String.IsNullOrEmpty(sQLPLUSSession.BufferedCommand.ModifiedSQL))
                    {
                        cmdLines = new List<String>(OracleSQLPlusHelper.SplitTextOnNewLine(sQLPLUSSession.BufferedCommand.ModifiedSQL, false, true));
                    }
                    else
                    {
                        cmdLines = new List<string>();
                    }
                    //insert linetext in place of wrong line number
                    if (line <= 0)
                    {
                        cmdLines.Insert(0, linetext);
                        sQLPLUSSession.CurrentLineIndex += 1;
                    }
                    else if (line > cmdLines.Count)
                    {
                        cmdLines.Add(linetext);
                        sQLPLUSSession.CurrentLineIndex = cmdLines.Count - 1;
                    }
                    else
                    {
                        cmdLines[line - 1] = linetext;
                        sQLPLUSSession.CurrentLineIndex = line - 1;
                    }
                    //join lines
                    sQLPLUSSession.BufferedCommand.ModifiedSQL = OracleSQLPlusHelper.JoinTheLinesUsingNewLine(cmdLines);
                }
            }

            // changedLine stays empty for the number-plus-text form.
            return new OracleSQLPlusResultContainer(changedLine);
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// Returns (oldText, newText, lineNumber, lineText, commandArgs), where groups that did not
        /// take part yield empty strings. Execute tells the forms apart by which of these are
        /// empty. If nothing matches, the invalid change string error is raised.
        /// </summary>
        Tuple<string, string, string, string, string> Parse(string commandText)
        {
            var result = changeCommandRegex.Match(commandText);

            string oldText = string.Empty;
            string newText = string.Empty;
            string lineText = string.Empty;
            string lineNumber = string.Empty;
            string commandArgs = string.Empty;

            if (result != null && result.Success == true)
            {
                oldText = result.Groups["oldtext"].Value;
                newText = result.Groups["newtext"].Value;

                lineNumber = result.Groups["linenum"].Value;
                lineText = result.Groups["newlinetext"].Value;

                commandArgs = result.Groups["commandArgs"].Value;
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CHANGE_COMMAND_INVALID_CHANGE_STRING);
            }
            return new Tuple<string, string, string, string, string>(oldText, newText, lineNumber, lineText, commandArgs);
        }
    }
}
