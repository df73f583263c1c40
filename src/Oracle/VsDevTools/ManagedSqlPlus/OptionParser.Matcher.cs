/*
 * Detects SQL*Plus command options that are not supported by matching lexer tokens against syntax
 * patterns, and in several cases throws an UNSUPPORTED_COMMAND_OPTION exception. Each matcher's
 * Unsupported(tokens, syntax) returns whether it matched and how many tokens it consumed. Patterns
 * come from shortcut syntax such as "ARRAY[SIZE]" via OracleSQLPlusHelper.GenerateShortCutRegex,
 * built either in a constructor or lazily on the first call while Pattern is empty. MatcherShow
 * and MatcherOptionUnsupportedError are composites: each holds child matchers flagged supported or
 * not, and calls only the unsupported ones, passing each child its own Pattern as the syntax
 * argument. The SET matchers test a token by parsing "SET " plus that token against the
 * unsupported SET entries of the shared command syntax maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Oracle.Tools.Shared.Stackparser;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Reports the "[=value]" assignment form of a VARIABLE command: a match needs both the pattern
    /// and an "=" token somewhere in the list.
    /// </summary>
    internal class MatcherVariable : IUnsupportedMatcher
    {
        public MatcherVariable()
        {

        }
        /// <summary>
        /// An empty pattern leaves Pattern null, so it is built from the syntax argument on the
        /// first Unsupported call. This constructor never sets CountOfSyntaxUnits, so it stays 0
        /// and only the first token is tested.
        /// </summary>
        public MatcherVariable(string pattern, bool supported)
        {
            if (!string.IsNullOrEmpty(pattern))
            {
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(pattern);
            }
            this.supported = supported;
        }




        #region IUnsupportedMatcher
        public string Pattern { get; set; }

        public bool supported { get; }
        /// <summary>
        /// Set only on the lazy path: 2 when the syntax has a space, otherwise 1. It decides
        /// whether all tokens are joined before matching.
        /// </summary>
        public int CountOfSyntaxUnits { get; set; }


        /// <summary>
        /// Requires at least one token. On a match it throws, so a normal return is always (false,
        /// 0).
        /// </summary>
        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            if (string.IsNullOrEmpty(Pattern))
            {
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(syntax);
                CountOfSyntaxUnits = syntax.IndexOf(' ') > -1 ? 2 : 1;

            }

            string testContent = tokens[0].content;
            // For multi-word syntax, every token is joined with single spaces; for example the
            // tokens "VAR", "x", "=" are tested as "VAR x =".
            if (CountOfSyntaxUnits > 1)
            {
                var contents = tokens.Select(item => item.content);
                testContent = string.Join(" ", contents);
            }
            bool isMatch = OracleSQLPlusHelper.StartsWithMatch(Pattern, testContent);
            bool isAssigmentSyntaxUsaged = IsAssigmentSyntaxUsaged(tokens);
            var result = isMatch && isAssigmentSyntaxUsaged;
            // Throw Unsupported Error here
            if (result)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_OPTION, "Variable".ToUpperInvariant(), "[=value]");
            }
            return (result, result ? tokens.Count : 0);
        }

        /// <summary>
        /// A linear scan that stops at the first token whose content is exactly "=".
        /// </summary>
        private bool IsAssigmentSyntaxUsaged(List<LexerToken> tokens)
        {
            var result = false;
            foreach (var item in tokens)
            {
                if (item.content == "=")
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Matches only the keyword before the first space of the syntax and claims two tokens, the
    /// keyword plus its optional argument.
    /// </summary>
    internal class MatcherSingleArgument : IUnsupportedMatcher
    {
        public MatcherSingleArgument()
        {

        }
        public MatcherSingleArgument(string syntax, bool supported)
        {
            if (!string.IsNullOrEmpty(syntax))
            {
                // The syntax must contain a space; for example "PARAMETER[S]  [parameter_name]"
                // yields "PARAMETER[S]". Without a space, IndexOf returns -1 and Substring throws.
                var argPosition = syntax.IndexOf(' ');
                var argument = syntax.Substring(0, argPosition);
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(argument);
            }
            this.supported = supported;
        }




        #region IUnsupportedMatcher
        public string Pattern { get; set; }

        public bool supported { get; }

        /// <summary>
        /// Only tokens[0] is tested. A match consumes 2 tokens even if the list holds just one.
        /// </summary>
        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            if (string.IsNullOrEmpty(Pattern))
            {
                var argPosition = syntax.IndexOf(' ');
                var argument = syntax.Substring(0, argPosition);
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(argument);
            }
            bool result = OracleSQLPlusHelper.StartsWithMatch(Pattern, tokens[0].content);
            return (result, result ? 2 : 0);
        }
        #endregion
    }

    /// <summary>
    /// Matches "SET &lt;option&gt;" where the option is the second word of the syntax. The pattern
    /// is always built lazily, because there is no constructor.
    /// </summary>
    internal class MatcherSet : IUnsupportedMatcher
    {
        public bool supported { get; }

        public string Pattern { get; set; }

        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            if (string.IsNullOrEmpty(Pattern))
            {
                // Takes the text between the first and second spaces; for example "SET ARRAY[SIZE]
                // {n}" gives "ARRAY[SIZE]". The syntax needs at least two spaces for the Substring
                // length to be valid.
                int firstBlank = syntax.IndexOf(' ');
                int secondBlank = syntax.IndexOf(' ', firstBlank + 1);
                string argument = syntax.Substring(firstBlank + 1, secondBlank - firstBlank - 1);
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(argument);
            }

            bool result = false;
            // With two or more tokens, the first must be "set" in any case and the second must
            // match the option pattern. A match consumes those 2 tokens.
            if (tokens.Count != 1)
            {
                result = OracleSQLPlusHelper.StartsWithMatch(Pattern, tokens[1].content) && tokens[0].content.ToLowerInvariant() == "set";
            }
            return (result, result ? 2 : 0);
        }
    }

    /// <summary>
    /// Matches "SET &lt;option&gt; ONLY" and throws a SET error that names the third token.
    /// </summary>
    internal class MatcherSetFeedback : IUnsupportedMatcher
    {
        public string Pattern { get; set; }

        public bool supported { get; }

        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            if (string.IsNullOrEmpty(Pattern))
            {
                int firstBlank = syntax.IndexOf(' ');
                int secondBlank = syntax.IndexOf(' ', firstBlank + 1);
                string argument = syntax.Substring(firstBlank + 1, secondBlank - firstBlank - 1);
                Pattern = OracleSQLPlusHelper.GenerateShortCutRegex(argument);
            }

            bool result = false;
            // All three conditions must hold. The "only" comparison ignores case, so "SET FEED
            // ONLY" would also qualify if "FEED" matches the pattern.
            if (tokens.Count >= 3)
            {
                result = (tokens[0].content.ToLowerInvariant() == "set" && OracleSQLPlusHelper.StartsWithMatch(Pattern, tokens[1].content)) && String.Equals("only", tokens[2].content, StringComparison.OrdinalIgnoreCase);
                if (result)
                {
                    MatcherSetComposite.ThrowUnsupportedSetOption(tokens[2].content);
                }
            }
            // A match has already thrown, so this returns (false, 0) when no exception is raised.
            return (result, result ? 3 : 0);
        }
    }

    /// <summary>
    /// Handles SHOW and its abbreviation SHO by testing the first option word against the
    /// unsupported entries in PatternList.
    /// </summary>
    internal class MatcherShow : IUnsupportedMatcher
    {
        public string Pattern { get; set; }

        public bool supported { get; }

        /// <summary>
        /// Entries flagged true are skipped by Unsupported. The MatcherSystemVariable entry tests
        /// any word as a possible SET system variable.
        /// </summary>
        private List<IUnsupportedMatcher> PatternList = new List<IUnsupportedMatcher>();
        public MatcherShow()
        {
            PatternList.Add(new MatcherNormal("ARRAY[SIZE]", false));
            PatternList.Add(new MatcherSystemVariable("system_variable", false));
            PatternList.Add(new MatcherNormal("ALL", true));
            PatternList.Add(new MatcherNormal("BTI[TLE]", false));
            PatternList.Add(new MatcherNormal("CON_ID", false));
            PatternList.Add(new MatcherNormal("CON_NAME", false));
            PatternList.Add(new MatcherNormal("EDITION", true));
            PatternList.Add(new MatchShowOptionError("ERR[ORS] [ {ANALYTIC VIEW | ATTRIBUTE DIMENSION | HIERARCHY | FUNCTION | PROCEDURE | PACKAGE | PACKAGE BODY | TRIGGER | VIEW | TYPE | TYPE BODY | DIMENSION | JAVA CLASS } [schema.]name]", true));
            PatternList.Add(new MatcherNormal("HISTORY", false));
            PatternList.Add(new MatcherNormal("LNO", true));
            PatternList.Add(new MatcherNormal("LOBPREF[ETCH]", false));
            PatternList.Add(new MatcherSingleArgument("PARAMETER[S]  [parameter_name]", false));
            PatternList.Add(new MatcherNormal("PDBS", false));
            PatternList.Add(new MatcherNormal("PNO", false));
            PatternList.Add(new MatcherSingleArgument("RECYC[LEBIN]  [original_name]", false));
            PatternList.Add(new MatcherNormal("REL[EASE]", false));
            PatternList.Add(new MatcherNormal("REPF[OOTER]", false));
            PatternList.Add(new MatcherNormal("REPH[EADER]", false));
            PatternList.Add(new MatcherNormal("ROWPREF[ETCH]", false));
            PatternList.Add(new MatcherNormal("SGA", false));
            PatternList.Add(new MatcherNormal("SPOO[L]", true));
            PatternList.Add(new MatcherSingleArgument("SPPARAMETER[S] [parameter_name]", false));
            PatternList.Add(new MatcherNormal("SQLCODE", true));
            PatternList.Add(new MatcherNormal("STATEMENTC[ACHE]", false));
            PatternList.Add(new MatcherNormal("TTI[TLE]", false));
            PatternList.Add(new MatcherNormal("USER", true));
            PatternList.Add(new MatcherNormal("XQUERY", true));
        }



        #region IUnsupportedMatcher    

        /// <summary>
        /// Returns (false, 0) when the command is not SHOW or SHO. Otherwise it returns the index
        /// it stopped at. For example, "SHOW USER" returns (false, 2) unless a child matcher
        /// throws, and a bare "SHOW" returns (false, 1).
        /// </summary>
        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            if (tokens[0].content.ToLowerInvariant() != "show" &&
                    tokens[0].content.ToLowerInvariant() != "sho")
            {
                return (false, 0);
            }
            var currentIndex = 1;
            var result = false;
            var shouldContinue = true;
            while (shouldContinue)
            {
                // Drops the first currentIndex tokens, so on the first pass the children see the
                // tokens after SHOW.
                var tokensTake = tokens.TakeLast(tokens.Count - currentIndex).ToList();

                var oldindex = currentIndex;
                if (tokensTake.Count > 0)
                {
                    foreach (IUnsupportedMatcher item in PatternList)
                    {
                        // Children are consulted only while currentIndex is 1, so only the word
                        // right after SHOW is checked. Later passes just advance the index.
                        if (!item.supported && currentIndex == 1)
                        {
                            var (isMatch, consumedTokenCount) = item.Unsupported(tokensTake, item.Pattern);
                            if (isMatch)
                            {
                                result = true;
                                // The error names the first option token, for example "ARRAY" in
                                // "SHOW ARRAY".
                                ThrowUnsupportedShowOption(tokensTake);
                            }
                        }
                    }
                    currentIndex++;
                }
                // Stops when every token has been passed or when there were no tokens left to
                // advance over.
                if (currentIndex >= tokens.Count || currentIndex == oldindex)
                {
                    shouldContinue = false;
                }
            }
            return (result, currentIndex);
        }


        #endregion
        internal static void ThrowUnsupportedShowOption(List<LexerToken> tokens)
        {
            ThrowUnsupportedShowOption(tokens[0].content);
        }
        private static void ThrowUnsupportedShowOption(string content)
        {
            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_OPTION, "SHOW", content);
        }

    }
    /// <summary>
    /// Tests whether a SHOW argument names a SET system variable that is marked unsupported. The
    /// argument is checked by rephrasing it as a SET command.
    /// </summary>
    internal class MatcherSystemVariable : IUnsupportedMatcher
    {
        public string Pattern { get; set; }

        public string Syntax { get; }

        public bool supported { get; }

        public MatcherSystemVariable(string syntax, bool supported)
        {
            Pattern = syntax;
            this.supported = supported;
        }


        /// <summary>
        /// Ignores both Pattern and the syntax argument. It scans all of
        /// OracleSQLPlusUnsupportedCommandHandler.AllCommandSyntaxMap and throws on the first
        /// unsupported SET entry that matches.
        /// </summary>
        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
           // For example, the token "ARRAYSIZE" is parsed as "SET ARRAYSIZE" so it can be tested
           // with the SET command definitions.
           var workValue = LexerToken.parse("SET " + tokens[0].content);
            bool result = false;
            foreach (var item in OracleSQLPlusUnsupportedCommandHandler.AllCommandSyntaxMap)
            {
                var shouldRead = item.Value.Category == OracleSQLPlusStmtSubType.G_S_SET && item.Value.Supported == false;
                if (shouldRead)
                {
                    var handler = new OracleSQLPlusUnsupportedCommandHandler();
                    var cmd = item.Value;
                    if (handler.IsUnsupported(workValue, cmd))
                    {
                        result = true;
                        MatcherShow.ThrowUnsupportedShowOption(tokens);
                    }
                }
            }
            // Normally returns (false, 1), claiming the single option word.
            return (result, result ? 0 : 1);
        }
    }
    /// <summary>
    /// Checks every token other than "set" against each unsupported SET definition in
    /// OracleSQLPlusCommandParser.AllSyntaxStore, and throws a SET error naming the first match.
    /// </summary>
    internal class MatcherSetComposite : IUnsupportedMatcher
    {
        public string Pattern { get; set; }

        public string Syntax { get; }

        public bool supported { get; }

        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            var result = false;
            
            foreach (var item in tokens)
            {
                // Skips the SET keyword itself in any case so that only option words are checked;
                // for example "SET ARRAY 10" tests "ARRAY" and "10".
                var notSET = item.content.ToLowerInvariant() != "set";
                if (notSET)
                {
                    foreach (var cmd in OracleSQLPlusCommandParser.AllSyntaxStore)
                    {
                        if (cmd.Value.Category == OracleSQLPlusStmtSubType.G_S_SET && cmd.Value.Supported == false)
                        {
                            // Each token is reparsed for each candidate definition, so the work
                            // grows with tokens times unsupported SET entries.
                            var workValue = LexerToken.parse("SET " + item.content);
                            var handler = new OracleSQLPlusUnsupportedCommandHandler();
                            if (handler.IsUnsupported(workValue, cmd.Value))
                            {
                                result = true;
                                ThrowUnsupportedSetOption(item.content);
                            }
                        }
                    }
                }
            }
            // Both branches yield 0, so no tokens are ever reported as consumed.
            return (result, result ? 0 : 0);
        }

        /// <summary>
        /// Shared with MatcherSetFeedback so both report SET options in the same error form.
        /// </summary>
        internal static void ThrowUnsupportedSetOption(string content)
        {
            throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_OPTION, "SET", content);
        }
    }
    
    /// <summary>
    /// Base composite for a command option with its own sub-options. Subclasses fill PatternList by
    /// overriding PopulatePatterns, and Unsupported walks the tokens through the unsupported
    /// entries.
    /// </summary>
    internal class MatcherOptionUnsupportedError : IUnsupportedMatcher
    {
        public string Pattern { get; set; }

        public string Syntax { get; }

        public bool supported { get; }
        public MatcherOptionUnsupportedError(string syntax, bool supported)
        {
            Syntax = syntax;
            this.supported = supported;
            // Calling the virtual method here works because the PatternList initializer runs
            // before this constructor body. The override runs before any derived constructor body,
            // so it must not rely on state set there.
            PopulatePatterns();
        }



        protected List<IUnsupportedMatcher> PatternList = new List<IUnsupportedMatcher>();

        protected virtual void PopulatePatterns()
        {

        }

        #region IUnsupportedMatcher
        /// <summary>
        /// Starts at token 0 and repeatedly offers the remaining tokens to each unsupported child.
        /// The loop ends on the first pass that consumes nothing, so a normal return is (false, 0).
        /// </summary>
        public (bool, int) Unsupported(List<LexerToken> tokens, string syntax)
        {
            var result = false;
            var currentIndex = 0;
            var shouldContinue = true;

            while (shouldContinue)
            {
                var tokensTake = tokens.TakeLast(tokens.Count - currentIndex).ToList();

                var oldindex = currentIndex;
                if (tokensTake.Count > 0)
                {
                    foreach (IUnsupportedMatcher item in PatternList)
                    {
                        if (!item.supported)
                        {
                            var (isMatch, consumedTokenCount) = item.Unsupported(tokensTake, item.Pattern);
                            if (isMatch)
                            {
                                result = true;
                                // Advances past the tokens the child claimed before throwing; the
                                // error reports tokens[0] of the full list, not the matched
                                // sub-option.
                                currentIndex += consumedTokenCount;
                                MatcherShow.ThrowUnsupportedShowOption(tokens);
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }

                }

                // Without progress the same suffix would be retried forever, so an unchanged index
                // ends the loop.
                if (currentIndex == oldindex)
                {
                    shouldContinue = false;
                }
            }
            return (result, currentIndex);
        }
        #endregion

    }

    /// <summary>
    /// Defines the object types accepted after SHOW ERRORS. Only the entries flagged false
    /// (ANALYTIC VIEW, ATTRIBUTE DIMENSION, HIERARCHY, DIMENSION) are tested by the base
    /// Unsupported loop.
    /// </summary>
    internal class MatchShowOptionError : MatcherOptionUnsupportedError
    {
        public MatchShowOptionError(string syntax, bool supported) : base(syntax, supported)
        {

        }

        protected override void PopulatePatterns()
        {
            base.PopulatePatterns();

            PatternList.Add(new MatcherNormal("ERR[ORS]", true));
            PatternList.Add(new MatcherNormal("ANALYTIC VIEW", false));
            PatternList.Add(new MatcherNormal("ATTRIBUTE DIMENSION", false));
            PatternList.Add(new MatcherNormal("HIERARCHY", false));
            PatternList.Add(new MatcherNormal("FUNCTION", true));
            PatternList.Add(new MatcherNormal("PROCEDURE", true));
            PatternList.Add(new MatcherNormal("PACKAGE", true));
            PatternList.Add(new MatcherNormal("PACKAGE BODY", true));
            PatternList.Add(new MatcherNormal("TRIGGER", true));
            PatternList.Add(new MatcherNormal("VIEW", true));
            PatternList.Add(new MatcherNormal("TYPE", true));
            PatternList.Add(new MatcherNormal("TYPE BODY", true));
            PatternList.Add(new MatcherNormal("DIMENSION", false));
            PatternList.Add(new MatcherNormal("JAVA CLASS", true));
        }
    }
}
