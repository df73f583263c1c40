/*
 * Implements the PRINT command, which gathers bind variables for display and leaves the formatting
 * to whatever reads the result. Parse splits any names after the keyword into uppercase words and
 * chooses Specific mode when at least one name is given, or All mode otherwise. Execute then
 * builds a dictionary from name to bind variable, covering either the named variables or every
 * variable the session holds, and returns it with the mode as the result's Payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
  internal class OracleSQLPlusPrintCommand : OracleSQLPlusISQLPlusCommand
  {
    internal static string Keyword {
      get {
        return "PRI[NT]";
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
    
    /// <summary>
    /// The keyword is followed by optional whitespace and the rest of the line as variableNameList;
    /// without Singleline the capture stops at a line break.
    /// </summary>
    private static string PRINT_COMMAND_REGEX = "(" + KeywordRegex + @")([\s]*)(?<variableNameList>(.*))";
    
    private static Regex regex;
    
    static OracleSQLPlusPrintCommand() {
      regex = new Regex(PRINT_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
    }
    
    public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession) {
      Tuple<List<string>, PrintCommandMode> paramList = this.Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
      Dictionary<string, OracleSQLPlusBindVariable> variableDict = new Dictionary<string, OracleSQLPlusBindVariable>();
      List<OracleSQLPlusBindVariable> bindVariableList = sQLPLUSSession.GetBindVariables();
      // PRINT without names fails only when the session has no bind variables at all.
      if (bindVariableList.Count == 0 && paramList.Item1.Count == 0) {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PRINT_COMMAND_NO_BIND_VARIABLES_OUTPUT, null);
      }
      if (paramList.Item2 == PrintCommandMode.Specific) {
        // A name with no matching variable still gets an entry with a null value, and TryAdd keeps
        // only the first of repeated names, so 'PRINT a a' yields a single key.
        foreach (string variableName in paramList.Item1) {
          OracleSQLPlusBindVariable obj = sQLPLUSSession.GetBindVariable(variableName);
          if (obj != null) {
            variableDict.TryAdd(variableName, obj);
          }
          else {
            variableDict.TryAdd(variableName, null);
          }
        }
      }
      else {
        foreach (OracleSQLPlusBindVariable variable in bindVariableList) {
          // Keys are uppercased to match the uppercase names that Parse produces for Specific
          // mode.
          variableDict.TryAdd(variable.Name.ToUpperInvariant(), variable);
        }
      }
      OracleSQLPlusResultContainer result = new OracleSQLPlusResultContainer(iSQLCommand);
      result.Payload =  new Tuple<Dictionary<string, OracleSQLPlusBindVariable>, PrintCommandMode>(variableDict, paramList.Item2);
      return result;
    }
    
    internal override string GetKeywordRegex() {
      return KeywordRegex;
    }
    
    /// <summary>
    /// Splits on spaces, hyphens and tabs, drops empty pieces and uppercases each one, so '
    /// v1-v2&lt;tab&gt;v3 ' gives V1, V2 and V3 before the leading-colon step.
    /// </summary>
    private static List<string> GetVariables(string variableList) {
      variableList = variableList.Trim();
      List<string> variables = variableList.Split(new[] { OracleSQLPlusConstants.SPACE.ToString(), "-", '\t'.ToString() },StringSplitOptions.RemoveEmptyEntries).Select(item => item.ToUpperInvariant()).ToList();
      
      if ((variables != null)) {
        for (int i = 0; (i < variables.Count); i++) {
          variables[i] = OracleSQLPlusHelper.RemoveCharacterFromBeginingIfPresent(':', variables[i]);
        }
      }
      return variables;
    }
    
    private Tuple<List<string>, PrintCommandMode> Parse(string commandText) {
      List<string> list = new List<string>();
      PrintCommandMode mode = PrintCommandMode.All;
      Match match = regex.Match(commandText);
      if (((match != null)
            && (match.Success == true))) {
        string variableList = match.Groups["variableNameList"].Value;
        if ((string.IsNullOrEmpty(variableList) == false)) {
          list.AddRange(GetVariables(variableList));
        }
        if ((list.Count > 0)) {
          mode = PrintCommandMode.Specific;
        }
      }
      else {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PRINT_COMMAND_SYNTAX_ERROR, null);
      }
      return new Tuple<List<string>, PrintCommandMode>(list, mode);
    }
  }
}
