/*
 * Handles the CONNECT command. One regular expression splits the text into proxy user, user name,
 * password, connect identifier, role and edition, and the parts present choose a mode. Execute
 * then commits and closes the session's current connection. Unless the bare slash form was used,
 * it asks through the session's UI service for a missing user name or password. It stores each
 * non-empty value under a connection string key in an instance dictionary, flattens that
 * dictionary into a connection string and hands it, with the server config's config file and
 * wallet locations and the edition, to the session to open.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Oracle.Management.Omo;
using ZalraNia.Services.DataExplorer.Contracts;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusConnectCommand : OracleSQLPlusISQLPlusCommand
    {
        #region Instance Members
        /// <summary>
        /// Connection string keywords mapped to values. It is filled only through
        /// SetConnectionProperty, so empty values never appear. Entries last for the life of this
        /// instance, and a later set overwrites the earlier value.
        /// </summary>
        private Dictionary<string, string> m_ConnectionProperties = new Dictionary<string, string>();
        #endregion

        #region Static Members

        #region Properties
        internal static String Keyword
        {
            get
            {
                return CONN_COMMAND;
            }
        }
        private static string _KeywordRegex;
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
        /// <summary>
        /// Built from Keyword on the first read and cached; an empty cached value is rebuilt on the
        /// next read.
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }

                return _KeywordRegex;
            }
            set { _KeywordRegex = value; }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Read during static initialization, which works because KeywordRegex builds its value on
        /// demand. IgnorePatternWhitespace drops the layout spaces and newlines. After the keyword
        /// the pattern takes an optional proxy name ending in '[', then a user name optionally
        /// closed by ']'. Next come '/' and a password, where the password group applies only if a
        /// user name matched, so a bare slash still matches. Then '@' and an identifier, 'as' and a
        /// role, an edition clause, and ';' or line end. For example scott/tiger@orcl as sysdba
        /// gives userName scott, password tiger, connectionIdentifier orcl and role sysdba.
        /// </summary>
        private static String CONNECT_COMMAND_REGEX =
            KeywordRegex + @"[\s]*
             ( (?<proxyUser>(('[^-/@\]]+')|(""[^-/@\]]+"")|([^\s-/@\]]+)[^\s-/]+))\[)?[\s]*
            ((?<userName>(('[^-/@\]]+')|(""[^-/@\]]+"")|([^\s-/@\]]+)))[\s]*\]?)?
             [\s]*(/[\s]*
            (?(userName)(?<password>(('[^']*')|(""[^""]*"")|([^\s@""']*)))))?[\s]*
            (@[\s-]*(?<connectionIdentifier>(('.*')|("".*"")|([^\s]+))))?
            ([\s]*as(?<invalidrole>([^\s]+)))?
            ([\s]*as[\s]+(?<role>([^\s@]+)))?
            (([\s]*edition[\s]*=[\s]*(?<edition>((('[^-/@\]]+')|(""[^-/@\]]+"")|([^\s-/@\]]+)[^\s-@/]+)))(@[\s-]*(?<connectionIdentifier>(('.*')|("".* "")|([^\s]+))))?))? 
            ([\s]*((;)|($)))";

        /// <summary>
        /// IgnoreCase lets the keyword, 'as' and 'edition' match in any case. Singleline lets '.'
        /// in a quoted identifier cross newlines, and Multiline lets '$' end the command at any
        /// line end.
        /// </summary>
        private static Regex regex = new Regex(
                    CONNECT_COMMAND_REGEX,
                    RegexOptions.IgnoreCase | RegexOptions.Multiline |
                    RegexOptions.Compiled | RegexOptions.Singleline |
                    RegexOptions.IgnorePatternWhitespace);

        private const string CONN_COMMAND = "CONN[ECT]";

        #endregion

        #region Public methods
        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="iSQLCommand">The SQLPLUS command</param>
        /// <returns>The OracleSQLPlusResultContainer containing the result of the command execution</returns>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            #region ENTERED CONNECT COMMAND
            String userName = String.Empty;
            String pword = String.Empty;
            String connectionIdentifier = String.Empty;
            String role = String.Empty;

            // Parsing runs before the session is touched, so a syntax error throws while the old
            // connection is still open.
            var result = Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
            userName = result.userName;
            pword = result.pwd;
            connectionIdentifier = result.connectionIdentifier;
            role = result.role;

            OracleConnectCommandMode connectionMode = result.mode;

            // The old connection is committed and closed before any prompt and before the new
            // connection is opened.
            sQLPLUSSession.CommitChanges();
            sQLPLUSSession.CloseConnection();

            // Prompt the user for missing values if needed
            if (connectionMode == OracleConnectCommandMode.LogOn || connectionMode == OracleConnectCommandMode.Proxy || (connectionMode == OracleConnectCommandMode.None))
            {
                // In mode None the mode from the prompt replaces it, and that mode is always LogOn
                // or SLASH.
                var tuple = PromptUserForParameters(sQLPLUSSession, userName, pword, connectionIdentifier, role, iSQLCommand);
                userName = tuple.Item1;
                pword = tuple.Item2;
                connectionIdentifier = tuple.Item3;
                role = tuple.Item4;
                if (connectionMode == OracleConnectCommandMode.None)
                {
                    connectionMode = tuple.Item5;
                }
            }
            else if (connectionMode == OracleConnectCommandMode.SLASH)
            {
                // The slash form uses the SLASH constant as user id and sets no password property.
                userName = OracleConstants.SLASH;
            }

            // Proxy mode arises only from a non-empty proxyUser, so the password goes to Proxy
            // Password here, and PASSWORD below is skipped because the mode is not LogOn.
            if (connectionMode == OracleConnectCommandMode.Proxy && !String.IsNullOrEmpty(result.proxyUser))
            {
                #region SQLPlus Proxy Connection
                string proxyUser = result.proxyUser;

                // Set the values in the connection string builder
                SetConnectionProperty("Proxy User Id", proxyUser);
                SetConnectionProperty("Proxy Password", pword);
                #endregion
            }

            SetConnectionProperty("USER ID", userName);

            if (connectionMode == OracleConnectCommandMode.LogOn)
            {
                SetConnectionProperty("PASSWORD", pword);
            }
            
            // Falls back to SET_INSTANCE.Instance when the command gave no identifier; with
            // neither, no DATA SOURCE key is added.
            if (String.IsNullOrEmpty(connectionIdentifier) && !String.IsNullOrEmpty(sQLPLUSSession.SET_INSTANCE.Instance))
            {
                connectionIdentifier = sQLPLUSSession.SET_INSTANCE.Instance;
            }
            SetConnectionProperty("DATA SOURCE", connectionIdentifier);

            // Role is added only when given; pooling is always turned off for connections opened
            // here.
            SetConnectionProperty("DBA PRIVILEGE", role);
            SetConnectionProperty("POOLING", Boolean.FalseString);

            var connectionString = GetConnectionStringForDisplay();

            // The edition sits in the nested tuple that Parse returns as its eighth element, hence
            // Item8.edition.
            sQLPLUSSession.InitializeConnection(this.GetConnectionString(),
                ZalraNia.Contract.ServerConfig.Instance.Connection.ConfigFilesLocation,
                ZalraNia.Contract.ServerConfig.Instance.Connection.WalletFileLocation,
                iSQLCommand, result.Item8.edition);

            #endregion
            return new OracleSQLPlusResultContainer();
        }


        /// <summary>
        /// Appends, in dictionary enumeration order, each key, the EQUAL constant, the value as it
        /// is and the SEMI_COLON constant; an empty dictionary gives an empty string.
        /// </summary>
        private String GetConnectionString()
        {
            String connectionString = String.Empty;

            foreach (KeyValuePair<String, String> pair in this.m_ConnectionProperties)
            {
                String property = pair.Key;
                String value = pair.Value;
                connectionString += property + OracleConstants.EQUAL + value + OracleConstants.SEMI_COLON;
            }
            return connectionString;
        }

        /// <summary>
        /// Same layout as GetConnectionString, except that PASSWORD and Proxy Password values,
        /// matched ignoring case, are replaced by a fixed row of asterisks.
        /// </summary>
        private String GetConnectionStringForDisplay()
        {
            String connectionString = String.Empty;


            foreach (KeyValuePair<String, String> pair in this.m_ConnectionProperties)
            {
                String property = string.Empty;
                String value = string.Empty;

                if (pair.Key.Equals("PASSWORD", StringComparison.OrdinalIgnoreCase) ||
                    pair.Key.Equals("Proxy Password", StringComparison.OrdinalIgnoreCase))
                {
                    property = pair.Key;
                    value = "**********";
                }
                else
                {
                    property = pair.Key;
                    value = pair.Value;
                }

                connectionString += property + OracleConstants.EQUAL + value + OracleConstants.SEMI_COLON;
            }
            return connectionString;
        }

        /// <summary>
        /// Precedence is: a proxy user gives Proxy; otherwise a non-blank trimmed user name gives
        /// LogOn; otherwise text containing the SLASH constant gives SLASH; otherwise None. For
        /// example an empty proxy with user scott gives LogOn, and a whitespace-only user name does
        /// not count.
        /// </summary>
        private static OracleConnectCommandMode GetConnectNamingMethod(string proxyUser,
                                                               string userName, string commandText)
        {
            userName = userName.Trim();
            OracleConnectCommandMode connectionMode = OracleConnectCommandMode.None;
            if (!String.IsNullOrEmpty(proxyUser))
            {
                connectionMode = OracleConnectCommandMode.Proxy;
            }
            else if (!String.IsNullOrEmpty(userName))
            {
                connectionMode = OracleConnectCommandMode.LogOn;
            }
            else if (String.IsNullOrEmpty(proxyUser) &&
                     String.IsNullOrEmpty(userName) &&
                        commandText.Contains(OracleConstants.SLASH))
            {
                connectionMode = OracleConnectCommandMode.SLASH;
            }
            return connectionMode;
        }

      

        /// <summary>
        /// Copies each named group's Value. A group that took no part yields an empty string, so
        /// missing parts come back empty, not null. If the text does not match, it throws the
        /// CONNECT syntax error.
        /// </summary>
        private static (String proxyUser, String userName, String pwd, String connectionIdentifier, String role,
            OracleConnectCommandMode mode,
            Int32 posUserNameStart, (Int32 posEndUserName, Int32 posStartPwd, Int32 posEndPwd, String edition)) Parse(
            String commandText)
        {
            #region ENTERED CONNECT COMMAND
            String proxyUser = String.Empty;
            String userName = String.Empty;
            String pword = String.Empty;
            String connectionIdentifier = String.Empty;
            String role = String.Empty;
            String edition = String.Empty;
            Int32 startPwd = -1;
            Int32 endPwd = -1;
            Int32 endUserName = -1;
            Int32 posUserNameStart = -1;

            Match match = regex.Match(commandText);

            if (match != null && match.Success)
            {
                if (match.Groups["proxyUser"] != null)
                    proxyUser = match.Groups["proxyUser"].Value ?? String.Empty;
                if (match.Groups["userName"] != null)
                    userName = match.Groups["userName"].Value ?? String.Empty;
                posUserNameStart = match.Groups["userName"].Index;
                endUserName = posUserNameStart + match.Groups["userName"].Length;
                if (match.Groups["password"] != null)
                    pword = match.Groups["password"].Value ?? String.Empty;
                startPwd = match.Groups["password"].Index;
                endPwd = posUserNameStart + match.Groups["password"].Length;
                if (match.Groups["connectionIdentifier"] != null)
                    connectionIdentifier = match.Groups["connectionIdentifier"].Value ?? String.Empty;
                if (match.Groups["role"] != null)
                    role = match.Groups["role"].Value ?? String.Empty;
                if (match.Groups["edition"] != null)
                    edition = match.Groups["edition"].Value ?? String.Empty;
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CONNECT_COMMAND_SYNTAX_ERROR, null);
            }

            OracleConnectCommandMode connectionMode = GetConnectNamingMethod(proxyUser,
                                                            userName, commandText);
            return (proxyUser, userName, pword, connectionIdentifier, role, connectionMode,
                posUserNameStart, (endUserName, startPwd, endPwd, edition));
            #endregion
        }
        /// <summary>
        /// Asks for the user name only when it is empty, and for the password only when it is still
        /// empty after that. Each is a mandatory CHAR input. The updated values come back with a
        /// mode recomputed from the final user name.
        /// </summary>
        private Tuple<String, String, String, String, OracleConnectCommandMode> PromptUserForParameters(OracleSQLPlusSession session, string userName,
                                                            string pword, string connectionIdentifier, string role,
                                                            OracleSQLPlusISQLCommand iSQLCommand)
        {
            var commandText = iSQLCommand.ModifiedSQL;
            OracleConnectCommandMode connectionMode = OracleConnectCommandMode.None;

            if (String.IsNullOrEmpty(userName))
            {
                var inputVariable = new OracleSQLPlusVariableUserInputEventArg();
                inputVariable.Command = iSQLCommand;
                inputVariable.InputVariable = new InputVariable();
                inputVariable.InputVariable.PromptText = OracleSQLPlusConstants.USER_NAME_PROMPT;
                inputVariable.InputVariable.Name = OracleSQLPlusConstants.USERNAME_VARIABLE_NAME;
                inputVariable.InputVariable.PLSQLDataType = PLSQLType.OMO_PLS_CHAR;
                inputVariable.InputVariable.DataType = "CHAR";
                inputVariable.InputVariable.Mandatory = true;

                userName = session.UIService.DoOperation<String, OracleSQLPlusVariableUserInputEventArg>
                        (OracleSQLPlusOperationNames.PromptForUserInput, inputVariable, true);

                // The typed answer is appended to the original command and parsed again, so input
                // of the form user/password@identifier fills all three at once.
                var results = Parse(commandText + OracleSQLPlusConstants.SPACE.ToString() + userName);
                if (!String.IsNullOrEmpty(results.userName))
                {
                    userName = results.userName;
                }
                else
                {
                    userName = commandText;
                }

                // The reparsed password replaces the passed one even when empty, and an empty one
                // leads into the password prompt below.
                pword = results.pwd;

                // Identifier and role from the reparse replace the current ones only when
                // non-empty.
                if (!String.IsNullOrEmpty(results.connectionIdentifier))
                {
                    connectionIdentifier = results.connectionIdentifier;
                }

                if (!String.IsNullOrEmpty(results.role))
                {
                    role = results.role;
                }
            }

            if (String.IsNullOrEmpty(pword))
            {
                var inputVariable = new OracleSQLPlusVariableUserInputEventArg();
                inputVariable.Command = iSQLCommand;
                inputVariable.InputVariable = new InputVariable();
                inputVariable.InputVariable.PromptText = OracleSQLPlusConstants.PASSWORD_PROMPT;
                inputVariable.InputVariable.Name = OracleSQLPlusConstants.PWORD_VARIABLE_NAME;
                inputVariable.InputVariable.PLSQLDataType = PLSQLType.OMO_PLS_CHAR;
                inputVariable.InputVariable.DataType = "CHAR";
                inputVariable.InputVariable.IsPassword = true;
                inputVariable.InputVariable.Mandatory = true;

                pword = session.UIService.DoOperation<String, OracleSQLPlusVariableUserInputEventArg>
                        (OracleSQLPlusOperationNames.GetPassword, inputVariable, true);

                // Only a non-empty identifier or role is taken from this reparse; the password
                // stays as typed.
                var results = Parse(userName + OracleConstants.SLASH + commandText);
                if (!String.IsNullOrEmpty(results.connectionIdentifier))
                {
                    connectionIdentifier = results.connectionIdentifier;
                }
                if (!String.IsNullOrEmpty(results.role))
                {
                    role = results.role;
                }
            }

            // With an empty proxy and text that always contains SLASH, the result is LogOn for a
            // non-blank user name and SLASH otherwise, never Proxy or None.
            connectionMode = GetConnectNamingMethod(String.Empty, userName, OracleConstants.SLASH + commandText);
            return new Tuple<string, string, string, string, OracleConnectCommandMode>
                                                            (userName, pword, connectionIdentifier, role, connectionMode);

        }
        /// <summary>
        /// Null or empty values are ignored, so an existing key keeps its earlier value; any other
        /// value adds or overwrites the key.
        /// </summary>
        private void SetConnectionProperty(String propertyName, String propertyValue)
        {
            if (!String.IsNullOrEmpty(propertyValue))
            {
                if (this.m_ConnectionProperties.ContainsKey(propertyName))
                    this.m_ConnectionProperties[propertyName] = propertyValue;
                else
                    this.m_ConnectionProperties.Add(propertyName, propertyValue);
            }
        }
        #endregion
    }
        #endregion
}
