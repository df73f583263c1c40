/*
 * Handles the SET INSTANCE command. Parse uses a regex to take everything after the keyword in the
 * command text. SetValues stores that text and registers this object as the session's INSTANCE
 * setting, but it refuses the change while the session's connection is active. ToString reports
 * "local" when no instance name has been set.
 */
using System.Data;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetInstanceCommand : OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;

        /// <summary>
        /// Static initializers run in declaration order, so this pattern must stay above regex;
        /// otherwise regex would be built from a null pattern. KeywordRegex works here because it
        /// computes itself on first read.
        /// </summary>
        private static string SET_INSTANCE_COMMAND_REGEX = "SET\\s+" + KeywordRegex + "\\s*(?<text>(.*))";
        /// <summary>
        /// Singleline lets the text group span line breaks, so the whole rest of the command,
        /// newlines included, becomes the instance name.
        /// </summary>
        private static Regex regex = new Regex(SET_INSTANCE_COMMAND_REGEX, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);
        private string Localinstancename = "local";

        public OracleSQLPlusSetInstanceCommand()
        {
            m_StoreSupported = false;
            Instance = string.Empty;
        }

        public string Instance
        {
            get;
            set;
        }

        public override string Name
        {
            get
            {
                return "INSTANCE";
            }
        }

        internal static string Keyword
        {
            get
            {
                return "INSTANCE";
            }
        }

        private static string KeywordRegex
        {
            get
            {
                // Built on first access and cached; setting it to null or empty through the setter
                // makes the next read rebuild it.
                if (string.IsNullOrEmpty(OracleSQLPlusSetInstanceCommand._KeywordRegex))
                {
                    OracleSQLPlusSetInstanceCommand._KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetInstanceCommand.Keyword);
                }
                return OracleSQLPlusSetInstanceCommand._KeywordRegex;
            }
            set
            {
                OracleSQLPlusSetInstanceCommand._KeywordRegex = value;
            }
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            if (sQLPLUSSession.UilConn != null)
            {
                // Only these four states block the change; with no connection, or a closed or
                // broken one, the instance can still be set.
                if (sQLPLUSSession.UilConn.State == ConnectionState.Connecting || sQLPLUSSession.UilConn.State == ConnectionState.Executing || sQLPLUSSession.UilConn.State == ConnectionState.Fetching || sQLPLUSSession.UilConn.State == ConnectionState.Open)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_INSTANCE_CONNECTED_TO_DATABASE, null);
                }
            }
            this.Instance = (string)result;
            sQLPLUSSession.SET_INSTANCE = this;
        }

        public override string ToString()
        {
            string str = this.Instance;
            if (string.IsNullOrEmpty(str))
            {
                str = this.Localinstancename;
            }
            return OracleSQLPlusHelper.GetSingleArgumentQuotedMessage(this.Name, str);
        }

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusSetInstanceCommand.KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            string modifiedSQL = iSQLCommand.ModifiedSQL;
            Match match = regex.Match(modifiedSQL);
            string str = string.Empty;
            // The instance name consumes all remaining text, so the next command is reported as
            // starting at the end of ModifiedSQL.
            this.GetNextCommandStartIndex = () => iSQLCommand.ModifiedSQL.Length;
            // With no match, or nothing after the keyword, an empty string is returned, which
            // ToString later shows as local.
            if (match != null && match.Success && !string.IsNullOrEmpty(match.Groups["text"].Value))
            {
                str = match.Groups["text"].Value;
            }
            return str;
        }

    }
}
