/*
 * Handles the LIST command, which prints a range of lines from the buffered statement with
 * one-based line numbers and makes the last printed line the session's current line. Execute
 * parses the LIST text with listCommandRegex into a listing mode plus optional start and end
 * numbers. GetLines turns these into zero-based indexes, using the session's current line and the
 * buffer's last line index, and checks the range. GetContent formats the chosen lines. The text
 * goes back in a result container, and the end index is written to
 * sQLPLUSSession.CurrentLineIndex, so later forms that use * refer to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
  internal class OracleSQLPlusListCommand : OracleSQLPlusISQLPlusCommand
  {
    internal static string Keyword {
      get {
        return "L[IST]";
      }
    }
    
    /// <summary>
    /// Built once in the static constructor from LIST_COMMAND_REGULAREXPRESSION; Parse compares its
    /// group names with the listing-mode enum names to pick the mode.
    /// </summary>
    internal static Regex listCommandRegex;
    
    private static string _KeywordRegex;
    
    /// <summary>
    /// Builds the keyword pattern from Keyword through GenerateShortCutRegex on first read and
    /// caches it; an empty cached value is rebuilt on the next read.
    /// </summary>
    private static string KeywordRegex {
      get {
        if (string.IsNullOrEmpty(_KeywordRegex)) {
          _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
        return _KeywordRegex;
      }
      set {
        _KeywordRegex = value;
      }
    }

    /// <summary>
    /// The keyword pattern is followed by an optional mode group whose alternatives are named
    /// groups spelled like listing-mode enum members, with n and m capturing the start and end
    /// numbers. IgnorePatternWhitespace is set, so the literal spaces and line breaks here are
    /// ignored and only \s+ demands whitespace. Alternatives are tried in order, so '3 LAST' and '3
    /// 5' are tried before the bare number. Because the whole mode group is optional, the keyword
    /// alone still matches with no mode group set.
    /// </summary>
    private static string LIST_COMMAND_REGULAREXPRESSION = KeywordRegex + 
        @"\s*(?<mode>(
(?<linenumberNtoLast>(?<n>(\d+)) (\s+)" + OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @") |
(?<linenumberCurrentToLast>(\*(\s+)  " + OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @")) |
(?<linenumberNtoM>(?<n>(\d+)) (\s+)(?<m>(\d+))) |
(?<linenumberNtoCurrent>((?<n>(\d+)) (\s+)\*)) |
(?<linenumberCurrentToN>(\*(\s+) (?<m>(\d+))) )  |
 (?<linenumber>(?<n>(\d+)))|
(?<lastLineWithEnd>" + OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @" (\s+)(?<m>(\d+)))|
 (?<lastLine>" + OracleSQLPlusHelper.GenerateShortCutRegex("L[AST]") + @")|
 (?<currentLine>(\*))))?";
    
    /// <summary>
    /// Static field initializers run before this body, so the pattern string is already complete
    /// when the regex is compiled.
    /// </summary>
    static OracleSQLPlusListCommand() {
      listCommandRegex = new Regex(LIST_COMMAND_REGULAREXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
    }
    
    public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession) {
      // With nothing in the buffer there is no line to list, so the command fails before any
      // parsing.
      if ((sQLPLUSSession.BufferedCommand == null)) {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_NOTHING_IN_SQL_BUFFER_TO_LIST, null);
      }
      // Parsing works on the LIST command's own text, while the lines that are listed come from
      // the buffered command.
      Tuple<OracleSQLPlusListingMode, int?, int?> listingModeStartEndCommandLine = this.Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
      int? startIndex = null;
      int? endIndex = null;
      OracleSQLPlusListingMode listMode = listingModeStartEndCommandLine.Item1;
      startIndex = listingModeStartEndCommandLine.Item2;
      endIndex = listingModeStartEndCommandLine.Item3;
      Tuple<string, int> contentLineIndex = this.GetLines(sQLPLUSSession.BufferedCommand, sQLPLUSSession.CurrentLineIndex, listMode, startIndex, endIndex);
      // Storing the end index makes the last printed line current, which matches the * marker
      // GetContent puts on that line.
      sQLPLUSSession.CurrentLineIndex = contentLineIndex.Item2;
      return new OracleSQLPlusResultContainer(contentLineIndex.Item1);
    }
    
    internal override string GetKeywordRegex() {
      return KeywordRegex;
    }
    
    /// <summary>
    /// Builds the listing from zero-based startIndex to endIndex inclusive. Each line is two
    /// spaces, the one-based number, then '* ' on the final line or two spaces on the others, then
    /// the line text, and lines are joined with Environment.NewLine. For buffer lines 'SELECT 1'
    /// and 'FROM dual' with indexes 0 and 1, the output is '  1  SELECT 1' and '  2* FROM dual',
    /// and 1 is returned as the new current index. Both indexes must have values, since .Value is
    /// read after the checks.
    /// </summary>
    private Tuple<string, int> GetContent(OracleSQLPlusISQLCommand iSQLCommand, int? startIndex, int? endIndex, int currentLineIndex) {
      string[] textLines = OracleSQLPlusHelper.SplitTextOnNewLine(iSQLCommand.ModifiedSQL, false, true);
      string content;
      int i;
      if ((startIndex > endIndex &&  startIndex != null &&  endIndex !=null)) {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_START_LESS_THAN_END, null);
      }else if ((startIndex < 0 && endIndex >= textLines.Length) && startIndex != null && endIndex != null)
      {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_START_OR_END_INVALID, null);
      }
      content = string.Empty;
      i = startIndex.Value;
      while ((i <= endIndex.Value)) {
        if ((string.IsNullOrEmpty(content) == false)) {
          content = (content + Environment.NewLine);
        }
        if ((i == endIndex.Value)) {
          content = (((((content + "  ") 
                        + (i + 1)) 
                        + ("* " + textLines[i])) 
                        + ""));
        }
        else {
          content = (((((content + "  ") 
                        + (i + 1)) 
                        + ("  " + textLines[i])) 
                        + ""));
        }
        i++;
      }
      return new Tuple<string, int>(content, endIndex.Value);
    }
    
    private Tuple<string, int> GetLines(OracleSQLPlusISQLCommand iSQLCommand, int currentLineIndex, OracleSQLPlusListingMode mode, int? startLine, int? endLine) {
      // These record whether the user typed each number, and they only decide which of the two
      // error codes below is thrown.
      bool startLineNullOrEmpty = (!(startLine.HasValue));
      bool endLineNullOrEmpty = (!(endLine.HasValue));
      int DefaultLineNumber = 1;
      // Subtracting 1 maps one-based input to zero-based indexes, and a null stays null; 'L 0'
      // becomes -1 and fails the first-line check below.
      int? newStart = (!(startLine.HasValue) ? startLine : startLine - DefaultLineNumber);
      int? newEnd = (!(endLine.HasValue) ? endLine : endLine - DefaultLineNumber);
      int firstIndex = -1;
      int lastIndex = OracleSQLPlusHelper.GetLastLineIndex(iSQLCommand);
      if ((lastIndex != -1)) {
        firstIndex = 0;
      }
      switch (mode) {
        // A single number lists just that line, so the end equals the start.
        case OracleSQLPlusListingMode.linenumber:
          newEnd = newStart;
          break;
        case OracleSQLPlusListingMode.linenumberNtoCurrent:
          newEnd = currentLineIndex;
          break;
        case OracleSQLPlusListingMode.linenumberNtoLast:
          newEnd = lastIndex;
          break;
        case OracleSQLPlusListingMode.linenumberCurrentToN:
          newStart = currentLineIndex;
          break;
        case OracleSQLPlusListingMode.linenumberCurrentToLast:
          newStart = currentLineIndex;
          newEnd = lastIndex;
          break;
        case OracleSQLPlusListingMode.lastLine:
          newStart = lastIndex;
          newEnd = lastIndex;
          break;
        case OracleSQLPlusListingMode.currentLine:
          newStart = currentLineIndex;
          newEnd = currentLineIndex;
          break;
        case OracleSQLPlusListingMode.lastLineWithEnd:
          newStart = lastIndex;
          if ((newEnd == null)) {
            newEnd = lastIndex;
          }
          break;
        case OracleSQLPlusListingMode.allLines:
          newStart = firstIndex;
          newEnd = lastIndex;
          break;
      }
      // A range that ends before it starts is rejected before the bound checks.
      if (((newStart != null) 
            && (newEnd != null))) {
        if ((newEnd < newStart && newEnd != null && newStart != null)) {
          throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_START_LESS_THAN_END, null);
        }
      }
      // A start before firstIndex fails; the error names a range when an end number was typed and
      // a single line otherwise.
      if (((newStart != null) 
            && (newStart < firstIndex))) {
        OracleSQLPlusErrorCode errorCode = OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER;
        if ((endLineNullOrEmpty == false)) {
          errorCode = OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER_RANGE;
        }
        throw OracleSQLPlusExceptionFactory.GetException(errorCode, null);
      }
      // An end past the last line fails, and the error names a range only when both numbers were
      // typed. For a three-line buffer, 'L 2 7' gives newEnd 6 and the range error, while 'L 7'
      // gives the single-line error.
      if (((newEnd != null) 
            && (newEnd > lastIndex))) {
        OracleSQLPlusErrorCode errorCode = OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER_RANGE;
        if (((startLineNullOrEmpty == true) 
              || (endLineNullOrEmpty == true))) {
          errorCode = OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER;
        }
        throw OracleSQLPlusExceptionFactory.GetException(errorCode, null);
      }
      return this.GetContent(iSQLCommand, newStart, newEnd, currentLineIndex);
    }
    
    /// <summary>
    /// Returns the listing mode together with the one-based start and end numbers as typed, or
    /// nulls. The mode comes from the matched named group that shares a name with an
    /// OracleSQLPlusListingMode member. The numbers are then re-read from the whitespace-split
    /// words rather than from the n and m captures: word 0 is the keyword, word 1 the start and
    /// word 2 the end. A non-numeric, overflowing or negative word throws the start or end line
    /// error.
    /// </summary>
    private Tuple<OracleSQLPlusListingMode, int?, int?> Parse(string commandText) {
      OracleSQLPlusListingMode mode = OracleSQLPlusListingMode.None;
      // Group names are compared with these enum names exactly, so each mode group in the pattern
      // must keep its enum member's spelling.
      List<string> listingModeNames = Enum.GetNames(typeof(OracleSQLPlusListingMode)).ToList();
      int? startLine = null;
      int? endLine = null;
      Match match = listCommandRegex.Match(commandText);
      if (((match != null) 
            && (match.Success == true))) {
        foreach (string groupName in listCommandRegex.GetGroupNames()) {
          if ((listingModeNames.Contains(groupName) 
                && (match.Groups[groupName].Success == true))) {
            // If more than one matched group is an enum name, the last one in GetGroupNames order
            // sets the mode.
            Enum.TryParse<OracleSQLPlusListingMode>(groupName, out mode);
          }
        }
        if ((match.Groups["n"].Success == true)) {
          // Splitting with a null separator splits on any whitespace, so 'L   3   5' yields the
          // words L, 3 and 5.
          string[] allWords = commandText.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
          if ((allWords.Length >= 2)) {
            try {
              int startLineIn = Convert.ToInt32(allWords[1]);
              if ((startLineIn < 0)) {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_START_LINE_NUMBER, null);
              }
              startLine = startLineIn;
            }
            catch (Exception e) {
              startLine = null;
              throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_START_LINE_NUMBER, null);
            }
            // In bare-number mode, a trailing word after the number, as in 'L 3 x', must still be
            // a non-negative number or the end line error is thrown.
            if (allWords.Length > 2 && mode == OracleSQLPlusListingMode.linenumber) {
              try {
                int endLineIn = Convert.ToInt32(allWords[2]);
                if ((endLineIn < 0)) {
                  throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER, null);
                }
                endLine = endLineIn;
              }
              catch (Exception e) {
                endLine = null;
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER, null);
              }
            }
          }
        }
        // The m capture occurs in the N-to-M, current-to-N and LAST-with-end forms, and in each of
        // them the end number is the third word.
        if ((match.Groups["m"].Success == true)) {
          string[] allWords = commandText.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
          if ((allWords.Length > 2)) {
            try {
              int endLineIn = Convert.ToInt32(allWords[2]);
              if ((endLineIn < 0)) {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER, null);
              }
              endLine = endLineIn;
            }
            catch (Exception e) {
              endLine = null;
              throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER, null);
            }
          }
        }
        // The optional mode group matched nothing. One word means the keyword alone, so all lines
        // are listed; otherwise the words are read as numbers, so 'L foo' ends with the invalid
        // start line error.
        if (mode == OracleSQLPlusListingMode.None) {
          string[] allWords = commandText.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);
          if ((allWords.Length == 1)) {
            mode = OracleSQLPlusListingMode.allLines;
          }
          else if ((allWords.Length >= 2)) {
            try {
              int startLineIn = Convert.ToInt32(allWords[1]);
              if ((startLineIn < 0)) {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_START_LINE_NUMBER, null);
              }
              startLine = startLineIn;
            }
            catch (Exception e) {
              startLine = null;
              throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_START_LINE_NUMBER, null);
            }
            if (allWords.Length > 2) {
              try {
                int endLineIn = Convert.ToInt32(allWords[2]);
                if ((endLineIn < 0)) {
                  throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER, null);
                }
                endLine = endLineIn;
              }
              catch (Exception e) {
                endLine = null;
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER, null);
              }
            }
            // When both a start and an end were read, the mode stays None, and GetLines then lists
            // the converted range as it is.
            if ((endLine == null && startLine == null)) {
              mode = OracleSQLPlusListingMode.allLines;
            }
            else if ((endLine == null)) {
              mode = OracleSQLPlusListingMode.linenumber;
            }
            else if ((startLine == null)) {
              mode = OracleSQLPlusListingMode.allLines;
            }
          }
        }
      }
      else {
        // Text in which the pattern finds no match is reported as a syntax error.
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.LIST_COMMAND_SYNTAX_ERROR, null);
      }
      return new Tuple<OracleSQLPlusListingMode, int?, int?>(mode, startLine, endLine);
    }
  }
}
