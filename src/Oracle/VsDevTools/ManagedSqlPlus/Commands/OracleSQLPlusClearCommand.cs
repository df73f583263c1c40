/*
 * Carries out the CLEAR command: Execute strips continuation characters and Parse splits the text
 * into the option words that follow the keyword. Each word is then tested against the per-option
 * patterns in RegexHash, and the first option that matches acts on the session. That may clear the
 * output window, the breaks, the computes or the buffered command, and most options write a
 * confirmation line. A word that matches no option produces an unknown-option message instead of
 * an exception, and the remaining words are still handled. The static regex matches the keyword,
 * whitespace, one of seven named option groups, then whitespace or the end of the text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This class implements the clear command.
    /// This command is used to perform certain clear operations
    /// like clear screen, clear breaks, clear computes etc.
    /// </summary>
    internal class OracleSQLPlusClearCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// IgnorePatternWhitespace makes the line breaks and indentation inside this pattern
        /// insignificant. KeywordRegex is a lazily computed property, so building this field does
        /// not depend on the order of the other static fields.
        /// </summary>
        public static Regex regex = new Regex( KeywordRegex +
     @"[\s]+(?<mode>(
     (?<screen>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("SCR[EEN]") + 
       @"))|
     (?<sql>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("SQL") + 
       @"))|
     (?<breaks>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("BRE[AKS]") + 
       @"))|
     (?<columns>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("COL[UMNS]") + 
       @"))|
     (?<computes>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("COMP[UTES]") + 
       @"))|
     (?<timing>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("TIMI[NG]") +
       @"))|
     (?<buffer>(" + 
       OracleSQLPlusHelper.GenerateShortCutRegex("BUFF[ER]") + 
       @"))))((\s+) | ($) | (\s*$))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

        /// <summary>
        /// Holds one compiled pattern per ClearMode, so the capacity of 7 matches the seven options
        /// added in the static constructor.
        /// </summary>
        private static Dictionary<ClearMode, Regex> RegexHash = new Dictionary<ClearMode, Regex>(7);
        /// <summary>
        /// Runs after the static field initializers and fills RegexHash before any instance can
        /// call Execute.
        /// </summary>
        static OracleSQLPlusClearCommand()
        {
            RegexHash.Add(ClearMode.Screen, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("SCR[EEN]") ,RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
            RegexHash.Add(ClearMode.SQL, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("SQL") , RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
            RegexHash.Add(ClearMode.Breaks, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("BRE[AKS]") ,RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
            RegexHash.Add(ClearMode.Columns, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("COL[UMNS]") ,RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
            RegexHash.Add(ClearMode.Computes, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("COMP[UTES]") ,RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
            RegexHash.Add(ClearMode.Timing, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("TIMI[NG]") , RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
            RegexHash.Add(ClearMode.Buffer, new Regex(OracleSQLPlusHelper.GenerateShortCutRegex("BUFF[ER]"), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant));
        }
        /// <summary>
        /// This is the shortcut notation passed to GenerateShortCutRegex to build the keyword
        /// pattern.
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return @"CL[EAR]";
            }
        }
        private static string _KeywordRegex;
        private static string KeywordRegex
        {
            get
            {
                // The pattern is cached after the first build and is rebuilt only while the cache
                // is null or empty.
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return _KeywordRegex;
            }
            set { _KeywordRegex = value; }
        }
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // Continuation characters are removed first so that a CLEAR split over several lines
            // tokenizes as one command.
            List<string> tokens = Parse(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
            
            foreach (var token in tokens)
            {
                bool success = false;
                // Every mode pattern is tried against the token, and the switch decides what
                // happens on the first match.
                foreach (ClearMode mode in RegexHash.Keys)
                {
                    if(RegexHash[mode].Match(token).Success)
                    {
                        switch (mode)
                        {
                            // SCREEN clears the output window through the UI service and writes no
                            // confirmation, because the window it would write to has just been
                            // emptied.
                            case ClearMode.Screen:
                                sQLPLUSSession.UIService.DoOperation<bool, string>(OracleSQLPlusOperationNames.ClearVSOutputWindow, string.Empty);
                                success = true;
                                break;
                            case ClearMode.Breaks:
                                success = true;
                                sQLPLUSSession.BREAK.ClearBreaks();
                                // The confirmation uses the lower-cased enum name, so
                                // ClearMode.Breaks is reported as "breaks".
                                sQLPLUSSession.WriteToOuputWindow(iSQLCommand, 
                                    string.Format(OracleSQLPlusConstants.CLEAROPERATIONPERFORMED, mode.ToString().ToLowerInvariant()));
                                break;
                            case ClearMode.Buffer:
                            {
                                success = true;
                                // BUFFER and SQL have the same effect: both drop the session's
                                // buffered command.
                                sQLPLUSSession.BufferedCommand = null;
                                sQLPLUSSession.WriteToOuputWindow(iSQLCommand,
                                    string.Format(OracleSQLPlusConstants.CLEAROPERATIONPERFORMED, mode.ToString().ToLowerInvariant()));
                            }
                                break;
                            case ClearMode.Columns:
                                success = true;
                                //VSDT- We are not maintaining columns anywhere
                                //Hence no data has to be cleared
                                //Just send the appropriate response to user
                                sQLPLUSSession.WriteToOuputWindow(iSQLCommand,
                                    string.Format(OracleSQLPlusConstants.CLEAROPERATIONPERFORMED, mode.ToString().ToLowerInvariant()));
                                break;
                            case ClearMode.Computes:
                                success = true;
                                // This empties the compute list that COMPUTE builds up and lists.
                                sQLPLUSSession.COMPUTE.ClearComputes();
                                sQLPLUSSession.WriteToOuputWindow(iSQLCommand,
                                    string.Format(OracleSQLPlusConstants.CLEAROPERATIONPERFORMED, mode.ToString().ToLowerInvariant()));
                                break;
                            case ClearMode.SQL:
                            {
                                success = true;
                                sQLPLUSSession.BufferedCommand = null;
                                sQLPLUSSession.WriteToOuputWindow(iSQLCommand,
                                    string.Format(OracleSQLPlusConstants.CLEAROPERATIONPERFORMED, mode.ToString().ToLowerInvariant()));
                            }
                                break;
                            case ClearMode.Timing:
                                // TIMING is accepted as a valid option but changes nothing and
                                // prints nothing.
                                success = true;
                                break;
                            default:
                                break;
                        }
                        // Leaving the mode loop here means each token acts at most once, even if
                        // another mode's pattern would also match it.
                        if (success)
                            break;
                    }                    
                }
                // The unknown option is reported and the loop moves on. For example, "CLEAR BREAKS
                // FOO" clears the breaks and then reports FOO.
                if (!success)
                {
                    sQLPLUSSession.WriteToOuputWindow(iSQLCommand, string.Format(OracleSQLPlusErrorMessages.CLEAR_COMMAND_UNKNOWN_OPTION, token));
                }
            }
            // The result is always an empty container, because all feedback has already gone to
            // the output window.
            return new OracleSQLPlusResultContainer(string.Empty);
        }

        /// <summary>
        /// Returns the cached keyword pattern, built from "CL[EAR]".
        /// </summary>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
        /// <summary>
        /// Parses the clear command text and returns the tokens following the keyword
        /// </summary>
        /// <param name="commandText">Clear SQL*PLus Command</param>
        /// <returns></returns>
        private List<string> Parse(string commandText)
        {
            // index is an offset into the current, progressively shortened commandText, not into
            // the original text.
            int index = 0;
            List<string> tokens = new List<string>(1);
            // An empty command text skips the loop and returns an empty list, so Execute then does
            // nothing.
            while (index < commandText.Length)
            {
                // Only spaces and tabs are skipped here. Tokenizing everything else is left to
                // GetFirstStringToken.
                while (index < commandText.Length && (commandText[index] == OracleSQLPlusConstants.SPACE || commandText[index] == '\t'))
                    ++index;
                if (index >= commandText.Length)
                    break;
                // The text is cut at the token start because GetFirstStringToken's end offset,
                // Item2, is relative to the string it is given.
                commandText = commandText.Substring(index);
                Tuple<string, int> t = OracleSQLPlusHelper.GetFirstStringToken(commandText, returnEscapedString: false, removeQuotes: true);
                // When the text starts directly with the keyword, index is still 0 on the first
                // pass, so that first token is not added. Later passes start past the previous
                // token, so the option words are kept.
                if (index > 0)
                    tokens.Add(t.Item1);
                // The next pass resumes scanning at the end of the token just read.
                index = t.Item2;
            }
            return tokens;
        }
    }
}
