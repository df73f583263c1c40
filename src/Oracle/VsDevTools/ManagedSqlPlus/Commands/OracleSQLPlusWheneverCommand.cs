/*
 * Implements WHENEVER SQLERROR and WHENEVER OSERROR as a system-variable command. Parse strips
 * continuation characters, and ParseSQL matches the text to get the error kind, whether the
 * response is EXIT or CONTINUE, and the response text. SetValues turns that tuple into an exit or
 * continue handler and registers this object in the session slot for its error kind. After that,
 * Action and Handle simply delegate to the handler.
 */
using System;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusWheneverCommand : OracleSQLPlusISystemVariable, IErrorHandlingCommand
    {
        private static string _KeywordRegex;

        private static Regex regex = null;

        private static string WHENEVER_COMMAND_REGEX;

        static OracleSQLPlusWheneverCommand()
        {
            // IgnorePatternWhitespace removes the spaces and line breaks written into the pattern.
            // After SQLERROR or OSERROR comes either EXIT, with an optional response and COMMIT or
            // ROLLBACK, or CONTINUE, with an optional COMMIT, ROLLBACK or NONE. A free-form EXIT
            // response word is taken only when COMMIT or ROLLBACK follows it.
            WHENEVER_COMMAND_REGEX = KeywordRegex + @"  [\s]+" + "\r\n" +
@"(?<CommandName>((SQLERROR)|(OSERROR)))[\s]+" + "\r\n" +
@"((?<exitArgs>(EXIT[\s]*(?<response>((SUCCESS)|(FAILURE)|(WARNING)|(\d+)|(\:[^\s]+)|([^\s]+)(?=[\s]*((COMMIT)|(ROLLBACK)))))?[\s]*(?<action>((COMMIT)|(ROLLBACK)))?))|" + "\r\n" +
@"(?<continueAgrs>(CONTINUE[\s]* (?<action>((COMMIT)|(ROLLBACK)|(NONE)))?)))";

            regex = new Regex(
                WHENEVER_COMMAND_REGEX,
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public OracleSQLPlusWheneverCommand(String commandName, OracleSQLPlusSession session, OracleSQLPlusISQLPlusCommand command)
        {
            this.CommandName = commandName;
            this.Session = session;
            // The cast through object compiles for any command, but it throws InvalidCastException
            // at run time if the command does not implement IErrorHandlingCommand.
            this.Command = (IErrorHandlingCommand)(object)command;
            this.m_ShowSupported = false;
        }

        public OracleSQLPlusWheneverCommand()
            : base()
        {
        }

        public OracleSQLPlusWheneverCommandAction Action
        {
            get { return this.Command.Action; }
        }

        public IErrorHandlingCommand Command { get; set; }

        public string CommandName { get; set; }

        /// <summary>
        /// Equals here is case-sensitive, so only an exact upper-case SQLERROR or OSERROR is
        /// returned; any other CommandName yields an empty string.
        /// </summary>
        public override string Name
        {
            get
            {
                string storeString = String.Empty;

                if (this.CommandName.Equals("OSERROR"))
                {
                    storeString = "OSERROR";
                }
                if (this.CommandName.Equals("SQLERROR"))
                {
                    storeString = "SQLERROR";
                }
                return storeString;
            }
        }

        internal static string Keyword
        {
            get { return "WHENEVER"; }
        }

        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return OracleSQLPlusWheneverCommand._KeywordRegex;
            }
            set { OracleSQLPlusWheneverCommand._KeywordRegex = value; }
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
        {
            this.Session = sQLPLUSSession;

            // Expects the tuple built by ParseSQL: error kind, mode, a level that ParseSQL leaves
            // empty, and the response text.
            Tuple<string, OracleSQLPlusWheneverCommandMode, string, String> wheneverCommandResults = (Tuple<string, OracleSQLPlusWheneverCommandMode, string, String>)parseResult;

            this.CommandName = wheneverCommandResults.Item1;
            OracleSQLPlusWheneverCommandAction action;
            // The response text is read as an action name, ignoring case. If it is empty or names
            // no action, TryParse leaves action at the enum's default value.
            Enum.TryParse<OracleSQLPlusWheneverCommandAction>(wheneverCommandResults.Item4, true, out action);

            this.Command = GetCommand(wheneverCommandResults.Item2, this.Session, action);

            // The comparison ignores case because the captured name keeps the user's casing.
            if ("SQLERROR".Equals(CommandName, StringComparison.OrdinalIgnoreCase))
            {
                sQLPLUSSession.WHENEVER_SQLERROR = this;
            }
            if ("OSERROR".Equals(CommandName, StringComparison.OrdinalIgnoreCase))
            {
                sQLPLUSSession.WHENEVER_OSERROR = this;
            }
        }

        public string Handle()
        {
            return this.Command.Handle();
        }

        public bool IsMatch(string token)
        {
            return false;
        }

        /// <summary>
        /// Builds text such as 'whenever SQLERROR', followed by the handler's own text and its
        /// action.
        /// </summary>
        public override string ToString()
        {
            return OracleSQLPlusWheneverCommand.Keyword.ToLowerInvariant() +
                   OracleSQLPlusConstants.SPACE.ToString() +
                   CommandName +
                   OracleSQLPlusConstants.SPACE.ToString() +
                   Command.ToString() +
                   OracleSQLPlusConstants.SPACE.ToString() +
                   Command.Action.ToString();
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        internal static IErrorHandlingCommand GetCommand(
                            OracleSQLPlusWheneverCommandMode oracleSQLPlusWheneverCommandMode,
                            OracleSQLPlusSession sQLPLUSSession,
                            OracleSQLPlusWheneverCommandAction action)
        {
            // Any mode other than Exit, including None, yields a continue handler.
            if (OracleSQLPlusWheneverCommandMode.Exit == oracleSQLPlusWheneverCommandMode)
            {
                return new OracleSQLPlusExitCommand(sQLPLUSSession, action);
            }
            else
            {
                return new OracleSQLPlusContinueCommand(sQLPLUSSession, action);
            }
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            return OracleSQLPlusWheneverCommand.ParseSQL(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
        }

        private static Tuple<String, OracleSQLPlusWheneverCommandMode, String, String> ParseSQL(String commandText)
        {
            String commandName = String.Empty, response = string.Empty, level = string.Empty;

            OracleSQLPlusWheneverCommandMode mode = OracleSQLPlusWheneverCommandMode.None;

            Match match = regex.Match(commandText);

            //WHENEVER SQLERROR EXIT [failure | success | warning | n | variate | :hostvariable] 
            //WHENEVER OSERROR {CONTINUE | EXIT [failure | success | warning | n | variate | :hostvariable]} [COMMIT | ROLLBACK ]

            if (null != match && match.Success)
            {
                // Groups keep the casing of the input, so CommandName may be in lower case.
                commandName = match.Groups["CommandName"].Value;

                // A non-empty exitArgs means the EXIT branch matched, and its whole text goes to
                // OracleSQLPlusExitCommand.Parse to get the response.
                if (!string.IsNullOrEmpty(match.Groups["exitArgs"].Value))
                {
                    mode = OracleSQLPlusWheneverCommandMode.Exit;
                    response = OracleSQLPlusExitCommand.Parse(match.Groups["exitArgs"].Value);
                }
                else
                {
                    mode = OracleSQLPlusWheneverCommandMode.Continue;
                    // For CONTINUE, the response is the action word, or empty when none was given.
                    response = match.Groups["action"].Value;
                }
            }
            else
            {
                // Text that fits neither branch, such as WHENEVER SQLERROR on its own, raises the
                // WHENEVER syntax error.
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.WHENEVER_COMMAND_SYNTAX_ERROR, null);
            }
            // Level is never assigned, so it is always returned empty.
            return new Tuple<string, OracleSQLPlusWheneverCommandMode, string, string>(commandName, mode, level, response);
        }

        internal override string StoreString
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
