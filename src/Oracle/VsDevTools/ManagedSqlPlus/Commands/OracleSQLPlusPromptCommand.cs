/*
 * Implements the PROMPT command, which returns the text after the keyword as the command's result.
 * Execute runs Parse with the class's compiled regex. Parse returns the text group, gives an empty
 * string when the keyword stands alone, and reports a syntax error when the pattern does not
 * match.
 */
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
  internal class OracleSQLPlusPromptCommand : OracleSQLPlusISQLPlusCommand
  {
    internal static string Keyword {
      get {
        return "PRO[MPT]";
      }
    }
    
    private static string _KeywordRegex;
    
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

    private static Regex _promptRegex;
    
    /// <summary>
    /// With Singleline set, the text group runs across line breaks, so a multi-line prompt is kept
    /// whole; IgnorePatternWhitespace makes the literal space before the group have no effect.
    /// </summary>
    private static string PROMPT_REGEX = KeywordRegex + "[\\s]* (?<text>(.*))";
    
    static OracleSQLPlusPromptCommand() {
      _promptRegex = new Regex(PROMPT_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
    }
    
    public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession) {
      return new OracleSQLPlusResultContainer(this.Parse(_promptRegex, OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL)));
    }
    
    internal override string GetKeywordRegex() {
      return KeywordRegex;
    }

    /// <summary>
    /// The regex is passed in rather than read from the field, so any pattern that defines a text
    /// group can be used.
    /// </summary>
    internal string Parse(Regex promptRegex, string commandText) {
      string text = string.Empty;
      Match match = promptRegex.Match(commandText);
      if (((match != null)
            && (match.Success == true))) {
        string userInputText = match.Groups["text"].Value;
        if ((string.IsNullOrEmpty(userInputText) == false)) {
          text = userInputText;
        }
      }
      else {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PROMPT_COMMAND_SYNTAX_ERROR, null);
      }
      return text;
    }
  }
}
