/*
 * Deletes lines from the session's buffered command. A compiled regex recognizes the keyword and
 * an optional range form, and Parse turns the text into a mode plus optional one-based start and
 * end numbers. GetLines converts those numbers to zero-based indexes, fills the missing bound from
 * the mode, the current line or the last line, and checks the range. GetContent then removes the
 * lines and computes the new current line. Execute writes the new text back into the buffered
 * command, or drops the buffer when nothing is left, and always stores the new current line index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    class OracleSQLPlusDelCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// Built once in the static constructor, which runs after the static field initializers
        /// have produced the pattern text.
        /// </summary>
        internal static Regex delCommandRegex;
        private static string _KeywordRegex;
        internal static string Keyword { get { return "DEL"; } }

        /// <summary>
        /// Falls back to the literal keyword when nothing has been assigned. Static initializers
        /// run in textual order, so the pattern below reads this while _KeywordRegex is still null
        /// and gets DEL.
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = Keyword;
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }
        /// <summary>
        /// IgnorePatternWhitespace drops the layout spaces and line breaks here, so real separators
        /// must be written as \s+. The whole mode group is optional, so the keyword alone also
        /// matches. Alternatives are tried in order with longer forms first, so DEL 3 5 is taken as
        /// linenumberNtoM before linenumber can claim only the 3, and * LAST before the bare *.
        /// </summary>
        private static string DEL_COMMAND_REGULAREXPRESSION = KeywordRegex + @"\s*(?<mode>((
                                        (?<linenumberNtoLast>(?<n>(\d+)) (\s+)"+OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") +@") |
                                        (?<linenumberCurrentToLast>(\*(\s+)  "+ OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @")) |
			                            (?<linenumberNtoM>(?<n>(\d+)) (\s+)(?<m>(\d+))) |
                                        (?<linenumberNtoCurrent>((?<n>(\d+)) (\s+)\*)) |
                                        (?<linenumberCurrentToN>(\*(\s+) (?<m>(\d+))) )  |
                                         (?<linenumber>(?<n>(\d+)))|
                                        (?<lastLineWithEnd>"+OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @" (\s+)(?<m>(\d+)))|
                                         (?<lastLine>"+ OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @")|
                                         (?<currentLine>(\*)))))?";

        static OracleSQLPlusDelCommand()
        {
            // IgnoreCase lets any casing of the keyword and of the LAST shortcut match. The
            // pattern has no anchors, so Match finds the keyword anywhere in the text.
            delCommandRegex = new Regex(DEL_COMMAND_REGULAREXPRESSION, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {

            // This check runs before parsing, so with no buffer even a malformed DEL reports the
            // no-lines error.
            if (sQLPLUSSession.BufferedCommand == null)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_NO_LINES_TO_DLEETE);
            }
            // Parse returns the mode and the one-based start and end numbers, either of which may
            // be null.
            Tuple<OracleSQLPlusDelMode, int?, int?> output = Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
            int? startLine = null;
            int? endLine = null;
            OracleSQLPlusDelMode mode = output.Item1;
            startLine = output.Item2;
            endLine = output.Item3;
            Tuple<string, int> result = GetLines(sQLPLUSSession.BufferedCommand, sQLPLUSSession.CurrentLineIndex, mode, startLine, endLine);
            // GetContent yields -1 when the deletion started at the first line and left no lines,
            // so the buffer is dropped rather than kept as an empty command.
            if (result.Item2 == -1)
            {
                sQLPLUSSession.BufferedCommand = null;
            }
            else
            {
                sQLPLUSSession.BufferedCommand.ModifiedSQL = result.Item1;
            }
            // Set in both branches, so after the buffer is dropped the current index holds -1.
            sQLPLUSSession.CurrentLineIndex = result.Item2;
            return new OracleSQLPlusResultContainer(iSQLCommand);
        }

        internal override string GetKeywordRegex() { return KeywordRegex; }

        /// <summary>
        /// Removes the inclusive, zero-based range startIndex..endIndex from the command text.
        /// Returns the rejoined text and the index of the new current line. currentLineIndex is not
        /// read here.
        /// </summary>
        private Tuple<string, int> GetContent(OracleSQLPlusISQLCommand iSQLCommand, int? startIndex, int? endIndex, int currentLineIndex)
        {
            List<string> lines = new List<string>(OracleSQLPlusHelper.SplitTextOnNewLine(iSQLCommand.ModifiedSQL, false, true));
            // Repeats the reversed-range check already made in GetLines.
            if (startIndex > endIndex && startIndex != null && endIndex != null)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_START_LESS_THAN_END);
            }
            // Raises the error only when the start is below zero and the end is past the last line
            // at the same time; each bound on its own was checked in GetLines.
            if (startIndex < 0 && endIndex >= lines.Count)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_START_OR_END_INVALID);
            }
            int newCurrentIndex;
            int lineIndex;
            // Removes from the end of the range backward, so each removal leaves the lower indexes
            // still to be removed in place; for 2..3, index 3 goes first, then index 2. When the
            // loop ends, lineIndex is startIndex - 1, the line just above the deleted block.
            for (lineIndex = endIndex.Value; lineIndex >= startIndex; lineIndex--)
            {
                lines.RemoveAt(lineIndex);

            }
            string newBufferText = OracleSQLPlusHelper.JoinTheLinesUsingNewLine(lines, true);

            // Prepare the new current index
            // You have to set it to one line below the deleted region.
            // Handle case if the last line was deleted so that the new current points to the last line.
            newCurrentIndex = lineIndex + ((lineIndex + 1) < lines.Count ? 1 : 0);

            // Worked example with five lines. Deleting indexes 2..3 ends the loop at lineIndex 1
            // with three lines left; 2 < 3, so the current line is 2, the old fifth line. Deleting
            // only index 4 ends at 3 with four lines left; 4 < 4 fails, so the current line stays
            // 3, the new last line.
            return new Tuple<string, int>(newBufferText, newCurrentIndex);
        }
        /// <summary>
        /// Converts the parsed numbers to zero-based indexes, fills the bound the mode implies,
        /// validates the range against the buffer and passes it to GetContent. For example, DEL 2
        /// LAST on five lines gives start 1 and end 4, and DEL * 3 with the current index 0 gives
        /// start 0 and end 2.
        /// </summary>
        private Tuple<string, int> GetLines(OracleSQLPlusISQLCommand iSQLCommand, int currentLineIndex, OracleSQLPlusDelMode mode, int? startLine, int? endLine)
        {
            // Records which numbers the user typed before the mode fills in missing bounds; the
            // error codes below depend on this.
            bool isStartNull = startLine != null ? false : true;
            bool isEndNull = endLine != null ? false : true;
            int one = 1;
            // A null number stays null, and a typed n becomes n - 1.
            int? internalStart = startLine != null ? startLine - one : startLine;
            int? internalEnd = endLine != null ? endLine - one : endLine;
            // minimumLineNumber is 0 when the buffer has lines. It is -1 when GetLastLineIndex
            // reports -1, so then the start check below lets index -1 through.
            int minimumLineNumber = -1;
            int maximumLineNumber = OracleSQLPlusHelper.GetLastLineIndex(iSQLCommand);
            if (maximumLineNumber != -1)
            {
                minimumLineNumber = 0;
            }
            // Modes not listed here, such as a plain n m range, keep both bounds exactly as Parse
            // produced them.
            switch (mode)
            {
                case OracleSQLPlusDelMode.linenumber:
                    internalEnd = internalStart;
                    break;
                case OracleSQLPlusDelMode.linenumberNtoCurrent:
                    internalEnd = currentLineIndex;
                    break;
                case OracleSQLPlusDelMode.linenumberNtoLast:
                    internalEnd = maximumLineNumber;
                    break;
                case OracleSQLPlusDelMode.linenumberCurrentToN:
                    internalStart = currentLineIndex;
                    break;
                case OracleSQLPlusDelMode.linenumberCurrentToLast:
                    internalStart = currentLineIndex;
                    internalEnd = maximumLineNumber;
                    break;
                case OracleSQLPlusDelMode.lastLine:
                    internalStart = maximumLineNumber;
                    internalEnd = maximumLineNumber;
                    break;
                case OracleSQLPlusDelMode.currentLine:
                    internalStart = currentLineIndex;
                    internalEnd = currentLineIndex;
                    break;
                default:
                    break;
            }

            // Reversed ranges such as DEL 5 3 are rejected here, after conversion, whichever mode
            // produced them.
            if (internalStart != null && internalEnd != null)
            {
                if (internalEnd < internalStart)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_START_LESS_THAN_END);
                }
            }

            // The error code depends on whether an end was typed. DEL 0 becomes start -1 and
            // reports the invalid line number, while DEL 0 3 reports an invalid range.
            if (internalStart != null)
            {
                if (internalStart < minimumLineNumber)
                {
                    OracleSQLPlusErrorCode error = OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER;
                    if (!isEndNull)
                    {
                        error = OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_LINE_NUMBER_RANGE;
                    }
                    throw OracleSQLPlusExceptionFactory.GetException(error);
                }
            }
            // A bound past the end reports the range error only when both numbers were typed. DEL
            // 9 on five lines reports the invalid line number instead.
            if (internalEnd != null)
            {
                if (internalEnd > maximumLineNumber)
                {
                    OracleSQLPlusErrorCode error = OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_LINE_NUMBER_RANGE;
                    if (isStartNull || isEndNull)
                        error = OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER;
                    throw OracleSQLPlusExceptionFactory.GetException(error);
                }
            }
            return GetContent(iSQLCommand, internalStart, internalEnd, currentLineIndex);
        }

        /// <summary>
        /// Matches the command and turns it into a mode and one-based numbers; text that does not
        /// match raises the syntax error. Numbers are read from the whitespace-separated tokens at
        /// positions 1 and 2, not from the n and m captures, so the keyword must be the first
        /// token.
        /// </summary>
        private Tuple<OracleSQLPlusDelMode, int?, int?> Parse(string commandText)
        {

            OracleSQLPlusDelMode mode = OracleSQLPlusDelMode.None;
            // Only group names that are also names of OracleSQLPlusDelMode members can set the
            // mode; Contains and TryParse both compare them case-sensitively.
            List<string> validGroupNames = Enum.GetNames(typeof(OracleSQLPlusDelMode)).ToList();
            int? startLine = null;
            int? endLine = null;
            Match match = delCommandRegex.Match(commandText);
            if (match != null && match.Success)
            {
                foreach (string groupName in delCommandRegex.GetGroupNames())
                {
                    if (validGroupNames.Contains(groupName) && match.Groups[groupName].Success)
                    {
                        Enum.TryParse(groupName, out mode);
                    }
                }
                // Splitting with a null separator splits on any whitespace. A negative or
                // non-numeric second token ends in the invalid start error, because the catch
                // turns both failures into the same error, including the one thrown inside the
                // try.
                if (match.Groups["n"].Success)
                {
                    string[] tokens = commandText.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length >= 2)
                    {
                        try
                        {
                            int _startLine = Convert.ToInt32(tokens[1]);
                            if (_startLine < 0)
                            {
                                startLine = null;
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_START_LINE_NUMBER);
                            }
                            startLine = _startLine;
                        }
                        catch
                        {
                            startLine = null;
                            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_START_LINE_NUMBER);
                        }
                        // Here a third token is read as the end only in linenumber mode; range
                        // forms get their end from the m block below.
                        if (tokens.Length > 2)
                        {
                            if (mode == OracleSQLPlusDelMode.linenumber)
                            {
                                try
                                {
                                    int _endLine = Convert.ToInt32(tokens[2]);
                                    if (_endLine < 0)
                                    {
                                        endLine = null;
                                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER);
                                    }
                                    endLine = _endLine;
                                }
                                catch
                                {
                                    endLine = null;
                                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER);
                                }
                            }
                        }
                    }
                }

                // m is captured for the n m, * m and LAST m forms, and the end is always the third
                // token; DEL * 4 gives endLine 4.
                if (match.Groups["m"].Success)
                {
                    string[] tokens = commandText.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length > 2)
                    {
                        try
                        {
                            int _endLine = Convert.ToInt32(tokens[2]);
                            if (_endLine < 0)
                            {
                                endLine = null;
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER);
                            }
                            endLine = _endLine;
                        }
                        catch
                        {
                            endLine = null;
                            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER);
                        }
                    }
                }
                // Reached when the keyword matched but no alternative of the optional mode group
                // did. A bare DEL deletes the current line; otherwise the next tokens must be
                // numbers, so DEL x raises the invalid start error.
                if (mode == OracleSQLPlusDelMode.None)
                {
                    string[] tokens = commandText.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length == 1)
                    {
                        mode = OracleSQLPlusDelMode.currentLine;
                    }
                    else if (tokens.Length >= 2)
                    {
                        try
                        {
                            int _startLine = Convert.ToInt32(tokens[1]);
                            if (_startLine < 0)
                            {
                                startLine = null;
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_START_LINE_NUMBER);
                            }
                            startLine = _startLine;
                        }
                        catch
                        {
                            startLine = null;
                            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_START_LINE_NUMBER);
                        }
                        if (tokens.Length > 2)
                        {
                            try
                            {
                                int _endLine = Convert.ToInt32(tokens[2]);
                                if (_endLine < 0)
                                {
                                    endLine = null;
                                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER);
                                }
                                endLine = _endLine;
                            }
                            catch
                            {
                                endLine = null;
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER);
                            }
                        }

                        if (endLine == null && startLine == null)
                        {
                            mode = OracleSQLPlusDelMode.currentLine;
                        }
                        else if (endLine == null)
                        {
                            mode = OracleSQLPlusDelMode.linenumber;
                        }
                        else if (startLine == null)
                        {
                            mode = OracleSQLPlusDelMode.currentLine;
                        }
                    }
                }
            }
            else
            {
                // Text that contains the keyword nowhere fails the match.
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.DEL_COMMAND_SYNTAX_ERROR);
            }
            return new Tuple<OracleSQLPlusDelMode, int?, int?>(mode, startLine, endLine);
        }
    }
}
