/*
 * Implements the UNDEFINE command. It strips continuation characters from the command text,
 * matches it against a keyword-plus-list pattern and splits the list on whitespace. It then
 * removes each named variable from the session. Both patterns are built once in the static
 * constructor, which reads KeywordRegex and so fills its cache first. Execute always returns an
 * empty result container, whether or not the text matched.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusUndefineCommand : OracleSQLPlusISQLPlusCommand
    {
        internal static string Keyword
        {
            get { return "UNDEF[INE]"; }
        }

        private static string VARIABLE_NAME_REGEX;

        private static string _KeywordRegex;

        private static Regex m_CommandExpressionObject;

        private static Regex m_VariableNameExpression;

        private static string UNDEFINED_COMMAND_REGEX;

        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    // Built lazily from Keyword by the shared helper and cached; the static
                    // constructor triggers the first build when it composes the command pattern.
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return OracleSQLPlusUndefineCommand._KeywordRegex;
            }
            set { OracleSQLPlusUndefineCommand._KeywordRegex = value; }
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        static OracleSQLPlusUndefineCommand()
        {
            // IgnorePatternWhitespace drops the literal space in this pattern. After the keyword
            // and at least one whitespace character, the rest of the names is captured as
            // variableList, so text like UNDEFINE a b captures 'a b'.
            UNDEFINED_COMMAND_REGEX =
                KeywordRegex+@"[\s]+ (?<variableList>(([^\s]+)[\s]?)+)";

            OracleSQLPlusUndefineCommand.m_CommandExpressionObject =
                new Regex(
                    UNDEFINED_COMMAND_REGEX,
                    RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);

            // Each maximal run of non-whitespace characters counts as one variable name.
            VARIABLE_NAME_REGEX = @"([^\s]+)";
            OracleSQLPlusUndefineCommand.m_VariableNameExpression =
                new Regex(
                    VARIABLE_NAME_REGEX,
                    RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
        }

        public override OracleSQLPlusIResultContainer Execute(
            OracleSQLPlusISQLCommand command,
            OracleSQLPlusSession session)
        {
            // Parse returns null when the command pattern does not match, and then no variable is
            // removed.
            List<String> variableNames = OracleSQLPlusUndefineCommand.Parse(OracleSQLPlusHelper.RemoveContinuationChar(command.ModifiedSQL));

            if (variableNames != null)
            {
                foreach (string variable in variableNames)
                {
                    session.RemoveVariable(variable);
                }
            }

            return new OracleSQLPlusResultContainer(string.Empty);
        }

        private static List<String> GetVariableNames(String variableList)
        {
            List<String> variableNames = new List<String>();

            // Matches never overlap and come back in order, so 'a b a' yields a, b, a; duplicates
            // are kept and removed twice.
            foreach (Match match in OracleSQLPlusUndefineCommand.m_VariableNameExpression.Matches(variableList))
            {
                if (null != match)
                {
                    if (match.Success)
                    {
                        if (null != match.Value)
                        {
                            variableNames.Add(match.Value);
                        }
                    }
                }
            }

            return variableNames;
        }

        private static List<String> Parse(String commandText)
        {
            List<String> variableNames = null;

            // The pattern is not anchored, so the first place where the keyword and a list fit is
            // the one used.
            Match match = m_CommandExpressionObject.Match(commandText);

            if (null != match)
            {
                if (match.Success)
                {
                    variableNames = GetVariableNames(match.Groups["variableList"].Value);
                }
            }

            return variableNames;
        }
    }
}
