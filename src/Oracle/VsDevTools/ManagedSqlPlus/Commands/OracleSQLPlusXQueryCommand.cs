/*
 * Implements the XQUERY command by rewriting it as a SQL query over XMLTABLE and running that
 * through the ordinary statement executor. Execute takes the query text after the keyword and
 * wraps it with the session's XQuery settings and context. It then replaces the command's Sql
 * before executing it, so the caller's command object is changed in place.
 */
using System;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusXQueryCommand : OracleSQLPlusISQLPlusCommand
    {
        public static Regex regex = null;

        private static string _KeywordRegex;

        private static string XQUERY_COMMAND_REGEX;

        static OracleSQLPlusXQueryCommand()
        {
            // Singleline lets . match line breaks, so the captured query can span several lines;
            // the greedy .+ also keeps any trailing whitespace in the capture.
            XQUERY_COMMAND_REGEX = KeywordRegex+ @"\s+(?<variableValue>(.+))\s*";

            regex = new Regex(
                XQUERY_COMMAND_REGEX,
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        public bool AppInfoOn { get; set; }

        public string Name
        {
            get { return "XQUERY"; }
        }

        public string XqueryStatement { get; set; }

        internal static string Keyword
        {
            get { return "XQUERY"; }
        }

        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return OracleSQLPlusXQueryCommand._KeywordRegex;
            }
            set { OracleSQLPlusXQueryCommand._KeywordRegex = value; }
        }

        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            OracleSQLPlusIResultContainer results1 = null;

            // Parse yields an empty string when the text does not match. The query is then placed
            // inside a single-quoted SQL literal, so each quote is doubled: ('a') becomes (''a'').
            String xquerystring = OracleSQLPlusXQueryCommand.Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));

            //prepare sql string
            iSQLCommand.Sql = String.Format("SELECT COLUMN_VALUE FROM XMLTABLE('{0} {1}' {2})",
                                            sQLPLUSSession.XQUERY_SETTINGS.GetXQuerySettings(),
                                            xquerystring.Replace("'", "''"),
                                            sQLPLUSSession.XQUERY_SETTINGS.GetXQueryContextSettings());

            // The executor runs the rewritten Sql that was just stored on the command.
            results1 = new OracleSQLPlusSQLStatementExecutor(iSQLCommand, sQLPLUSSession).Execute();

            return results1;
        }

        public bool IsMatch(string token)
        {
            bool result = false;

            // Compares the token with XQUERY, ignoring case; abbreviations are not accepted here.
            if (this.Name.Equals(token, StringComparison.OrdinalIgnoreCase))
            {
                result = true;
            }
            return result;
        }

        public override String ToString()
        {
            return this.Name.ToLowerInvariant();
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        private static string Parse(String commandText)
        {
            string queryString = string.Empty;

            Match match = regex.Match(commandText);

            // On a failed match the named group's value is empty, so an empty string is returned
            // instead of throwing.
            queryString = match.Groups["variableValue"].Value;

            return queryString;
        }
    }
}
