/*
 * Holds a named session setting as a plain string value, and provides a matcher that tests whether
 * a command's leading words start with a shortcut pattern. The setting prints itself either
 * through an optional format string, with {0} as its name and {1} as its value, or through a
 * shared helper message. The matcher builds its pattern once, from its constructor or from the
 * first syntax it is given, and reuses that pattern on every later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using Oracle.Tools.Shared.Stackparser;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSQLPlusSystemVariable : OracleSQLPlusISystemVariable
    {
        #region Constructor

        public OracleSQLPlusSystemVariable(string variableName, string value)
        {
            m_Name = variableName;
            Value = value;
            m_StoreSupported = false;
        }

        public OracleSQLPlusSystemVariable(string variableName, string value, string toStringMessage) : this(variableName, value)
        {
            ToStringFormat = toStringMessage;
        }

        #endregion

        #region Public Methods

        public override string Name
        {
            get { return m_Name; }
        }

        public string Value { get; set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ToStringFormat))
            {
                // For example, the format "{0} is {1}" with Name "SQLCODE" and Value "0" gives
                // "SQLCODE is 0".
                return string.Format(ToStringFormat, Name, Value);
            }
            return OracleSQLPlusHelper.GetSingleArgumentNotQuotedMessage(Name, Value.ToString());
        }

        #endregion

        #region Private Variables

        private string ToStringFormat { get; set; }

        #endregion

    }

    internal class MatcherNormal : IUnsupportedMatcher
    {
        public MatcherNormal()
        {
        }
        public MatcherNormal(string pattern, bool supported)
        {
            if (!string.IsNullOrEmpty(pattern))
            {
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(pattern);
            }
            this.supported = supported;
        }
        public string Pattern { get; set; }
        public bool supported { get; }
        public int CountOfSyntaxUnits { get; set; }

        /// <summary>
        /// When no pattern was given, the first call builds it from syntax and counts two units if
        /// syntax contains a space. For example, "SET FOO" gives 2. tokens must not be empty,
        /// because the first token is always read.
        /// </summary>
        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            if (string.IsNullOrEmpty(Pattern))
            {
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(syntax);
                CountOfSyntaxUnits = (syntax.IndexOf(' ') > -1) ? 2 : 1;
            }

            var content = tokens[0].content;
            // With two units, every token is joined with single spaces, so the tokens set, foo and
            // on give "set foo on". A pattern passed to the constructor leaves the count at 0, so
            // only the first token is checked.
            if (CountOfSyntaxUnits > 1)
            {
                var contentList = tokens.Select(item => item.content);
                content = string.Join(" ", contentList).ToString();
            }

            var unsupported =  OracleSQLPlusHelper.StartsWithMatch(Pattern, content);
            return (unsupported, unsupported == true ? 1 : 0);
        }
    }
}
