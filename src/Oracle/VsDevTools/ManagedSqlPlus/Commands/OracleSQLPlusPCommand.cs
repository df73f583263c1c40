/*
 * Implements the PASSWORD command, which changes a database user's password through prompts shown
 * by the session's UI service. Execute checks the connection, reads an optional user name from the
 * command and falls back to the session user, then calls the internal ChangePassword. That method
 * asks for the old password only when the target is the session user, and gets the new password
 * twice through GetNewPassword. It proves the old password by opening a separate connection in
 * ValidatePassword, then runs ALTER USER on the session connection. A cancel at any prompt ends
 * the command with a result holding the command and nothing changed.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Common;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
  internal class OracleSQLPlusPCommand : OracleSQLPlusISQLPlusCommand
  {
    internal static string Keyword {
      get {
        return "PASSW[ORD]";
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
    /// The keyword is followed either by whitespace and a user name or by nothing but trailing
    /// whitespace. A bare name needs at least two word characters and may contain $, # and _.
    /// Quoted names use double or single quotes, which appear as doubled quotes in the verbatim
    /// string. IgnorePatternWhitespace drops the literal space inside the pattern.
    /// </summary>
    private static string P_COMMAND_REGEX = KeywordRegex + 
        @"((\s+ (?<userName>((\w[\w$#_]+)|(""[^""]+"")|('[^']+'))))|(\s*$))";

    private static Regex regularExpression;
    
    static OracleSQLPlusPCommand() {
      regularExpression = new Regex(P_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
    }
    
    public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sqlPlusSession) {
      OracleSQLPlusHelper.ValidateConnection(sqlPlusSession);
      string userName = this.Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
      // When no name follows the keyword the userName group is empty, so the connected user's own
      // password is changed.
      if (string.IsNullOrEmpty(userName)) {
        userName = sqlPlusSession.User.Value;
      }
      return ChangePassword(iSQLCommand, sqlPlusSession, userName);
    }
    
    internal static OracleSQLPlusIResultContainer ChangePassword(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sqlPlusSession, string username) {
      string oldPassword = string.Empty;
      // The message shows the name with its outer quotes removed and its case kept, because
      // uppercasing is turned off for this call.
      sqlPlusSession.WriteToOutputWindow(iSQLCommand, (string.Format(OracleSQLPlusConstants.CHANGING_PWORD_MESSAGE, CorrectCaseForUserName(username, false)) + Environment.NewLine));

      // The comparison uses the raw name as typed and ignores case, so 'app_user' matches a
      // session user APP_USER; only in that case is the old password requested.
      if (string.Equals(username, sqlPlusSession.User.Value, StringComparison.InvariantCultureIgnoreCase)) {
        OracleSQLPlusVariableUserInputEventArg args = new OracleSQLPlusVariableUserInputEventArg();
        args.Command = iSQLCommand;
        args.InputVariable = new ZalraNia.Services.DataExplorer.Contracts.InputVariable();
        args.InputVariable.PromptText = string.Format(OracleSQLPlusConstants.ENTER_OLD_PASSWORD_FOR_USER, username);
        args.InputVariable.Name = OracleSQLPlusConstants.PWORD_VARIABLE_NAME;
        args.InputVariable.PLSQLDataType = Management.Omo.PLSQLType.Undefined;
        args.InputVariable.DataType = "CHAR";
        args.InputVariable.IsPassword = true;
        args.InputVariable.Mandatory = true;
        // The modal prompt returns the entered text, while a cancel is reported separately through
        // CancelScriptExecution, which is checked next.
        oldPassword = sqlPlusSession.UIService.DoOperation<string, OracleSQLPlusVariableUserInputEventArg>(OracleSQLPlusOperationNames.GetPassword, args,isModal:true);

        //User pressed 'Cancel' button
        if (sqlPlusSession.CancelScriptExecution) {
          return new OracleSQLPlusResultContainer(iSQLCommand);
        }
      }

      string newPassword = OracleSQLPlusPCommand.GetNewPassword(sqlPlusSession, iSQLCommand);

      //User pressed 'Cancel' button or Passwords do not match.
      if (string.IsNullOrEmpty(newPassword)) {
        return new OracleSQLPlusResultContainer(iSQLCommand);
      }

      // For the session user, an old password is required and must open a connection before any
      // change is made.
      if (string.Equals(username, sqlPlusSession.User.Value, StringComparison.InvariantCultureIgnoreCase)) {
        if (string.IsNullOrEmpty(oldPassword)) {
          throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PWORD_COMMAND_NO_OLDPWORD_ENTERED, null);
        }
        OracleSQLPlusPCommand.ValidatePassword(sqlPlusSession, username, oldPassword);
      }

      // Any failure in the ALTER USER step, including the quotation-mark check, is reported as
      // PASSWORD_UNCHANGED with the underlying message.
      try {
        OracleSQLPlusPCommand.ChangePassword(sqlPlusSession, username, newPassword);
      }
      catch (Exception exp) {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PASSWORD_UNCHANGED, exp.Message);
      }
      return new OracleSQLPlusResultContainer(OracleSQLPlusConstants.Pword_changed);
    }
    
    internal override string GetKeywordRegex() {
      return KeywordRegex;
    }
    
    /// <summary>
    /// Runs ALTER USER on the session connection with the case-corrected name and the new password,
    /// each wrapped in double quotes. A double quote inside either value would end that quoted text
    /// early, so such input is refused with an ArgumentException before the SQL text is built.
    /// </summary>
    private static void ChangePassword(OracleSQLPlusSession session, string username, string pword1) {
      username = OracleSQLPlusPCommand.CorrectCaseForUserName(username);
      if (username.Contains("\"") || (pword1 != null && pword1.Contains("\""))) {
        throw new ArgumentException("Double quotation marks are not allowed in user names or passwords.");
      }
      string sqlText = string.Format("ALTER USER \"{0}\" IDENTIFIED BY \"{1}\"", username, pword1);
      DbCommand dbCommand = session.UilConn.CreateCommand(session);
      dbCommand.CommandText = sqlText;
      dbCommand.ExecuteNonQuery();

    }

    /// <summary>
    /// Maps a typed name to its stored form. A double-quoted name loses its quotes and keeps its
    /// case, while a single-quoted or bare name is uppercased when uppercase is true: "Dev" gives
    /// Dev, dev gives DEV and 'dev' gives DEV.
    /// </summary>
    private static string CorrectCaseForUserName(string username, bool uppercase = true)
    {
      string correctCasedUserName = string.Empty;
      if (username.StartsWith("\"") && username.EndsWith("\""))
      {
        correctCasedUserName = username.Substring(1, username.Length - 2);
      }
      else if (username.StartsWith("'") && username.EndsWith("'"))
      {
        if (uppercase)
        {
          correctCasedUserName = username.Substring(1, username.Length - 2).ToUpperInvariant();
        }
        else
        {
          correctCasedUserName = username.Substring(1, username.Length - 2);
        }
      }
      else
      {
        if (uppercase)
        {
          correctCasedUserName = username.ToUpperInvariant();
        }
        else
        {
          correctCasedUserName = username;
        }
      }
      return correctCasedUserName;
    }

    /// <summary>
    /// Checks the old password by copying the session connection string, replacing its PASSWORD and
    /// USER ID values, and opening a new provider connection with the session's TnsAdmin and
    /// WalletLocation. A failure to open is reported as PASSWORD_UNCHANGED with the provider's
    /// message. The finally block closes the test connection if it is not closed and disposes it,
    /// whether or not it opened.
    /// </summary>
    private static void ValidatePassword(OracleSQLPlusSession session, string username, string oldPword)
    {
      DbConnection dbCon = null;
      try
      {
        string SqlConStr = OracleSQLPlusHelper.SetConnectionstringProperty(session.UilConn.ConnectionString, "PASSWORD", oldPword);
        SqlConStr = OracleSQLPlusHelper.SetConnectionstringProperty(SqlConStr, "USER ID", username);
        dbCon = session.Provider.CreateDbProviderConnection(SqlConStr, session.TnsAdmin, session.WalletLocation);
        dbCon.Open();
      }
      catch (Exception e) {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PASSWORD_UNCHANGED, e.Message);
      }
      finally {
        if ((dbCon != null)) {
          if ((dbCon.State != System.Data.ConnectionState.Closed)) {
            dbCon.Close();
          }
          dbCon.Dispose();
        }
      }
    }
    
    /// <summary>
    /// Returns the captured user name with any quotes still attached, or an empty string when no
    /// name was typed; text the pattern cannot match is a syntax error.
    /// </summary>
    private string Parse(string commandText) {
      string username = string.Empty;
      Match match = regularExpression.Match(commandText);
      if (((match != null) 
            && (match.Success == true))) {
        username = match.Groups["userName"].Value;
      }
      else {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PWORD_COMMAND_SYNTAX_ERROR, null);
      }
      return username;
    }

    /// <summary>
    /// Prompts twice with the same argument object, changing only the prompt text, and returns the
    /// first entry. It returns an empty string only when either prompt is canceled; entries that
    /// differ throw the mismatch error, and two empty entries throw the no-password error.
    /// </summary>
    internal static string GetNewPassword(OracleSQLPlusSession sqlPlusSession, OracleSQLPlusISQLCommand iSQLCommand)
    {
      OracleSQLPlusVariableUserInputEventArg args = new OracleSQLPlusVariableUserInputEventArg();
      args.InputVariable = new ZalraNia.Services.DataExplorer.Contracts.InputVariable();
      args.InputVariable.PromptText = string.Format(OracleSQLPlusConstants.NEW_PASSWORD);
      args.InputVariable.Name = OracleSQLPlusConstants.PWORD_VARIABLE_NAME;
      args.InputVariable.PLSQLDataType = Management.Omo.PLSQLType.Undefined;
      args.InputVariable.DataType = "CHAR";
      args.InputVariable.IsPassword = true;
      args.InputVariable.Mandatory = true;
      args.Command = iSQLCommand;
      string newPassword = sqlPlusSession.UIService.DoOperation<string, OracleSQLPlusVariableUserInputEventArg>(OracleSQLPlusOperationNames.GetPassword, args, isModal:true);

      //User pressed 'Cancel' button
      if (sqlPlusSession.CancelScriptExecution)
      {
        return string.Empty;
      }

      args.InputVariable.PromptText = string.Format(OracleSQLPlusConstants.RETYPE_NEW_PASSWORD);
      string confirmPassword = sqlPlusSession.UIService.DoOperation<string, OracleSQLPlusVariableUserInputEventArg>(OracleSQLPlusOperationNames.GetPassword, args,isModal:true);

      //User pressed 'Cancel' button
      if (sqlPlusSession.CancelScriptExecution)
      {
        return string.Empty;
      }

      if (!string.Equals(newPassword, confirmPassword))
      {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PWORD_COMMAND_NEW_PWORDS_DO_NOT_MATCH, null);
      }

      // By this point the two entries are equal, so this only catches the case where both are
      // empty.
      if (string.Equals(newPassword, confirmPassword) && string.IsNullOrEmpty(newPassword))
      {
        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PWORD_COMMAND_NO_PWORD_ENTERED, null);
      }

      return newPassword;
    }
  }
}
