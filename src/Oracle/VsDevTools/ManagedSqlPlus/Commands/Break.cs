/*
 * Parses BREAK command text into a list of Break objects, each holding a column name, a level
 * (report, row or column), a BreakAction with skip, page and duplicate settings, and the compute
 * specifications attached to it. Parse removes continuation characters and passes the text to
 * ParseSQL. ParseSQL walks the tokens: each ON starts a new break, the next token names its
 * element, and any later tokens are handed to BuildAction. SetValues then places this command on
 * the session when breaks were parsed, and otherwise writes the session's current breaks to the
 * output window. Update attaches compute specifications by column name, and ToString rebuilds the
 * BREAK clause with the report break first and the row break last.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
      
    //Equals, toString and gethashcode
    internal class Break
    {
        /// <summary>
        /// Normalized name set by the ColumnName setter; Equals and GetHashCode both rely on it.
        /// </summary>
        string m_ColumnName;

        public BreakLevel Level { get; set; }

        public string ColumnName
        {
            get
            {
                return m_ColumnName;
            }

            set
            {
                // The raw text is kept for display, so output keeps the user's spelling while
                // matching uses the case-processed, unquoted form.
                DisplayColumnName = value;
                string processedName = OracleSQLPlusHelper.ProcessCharacterCase(value);
                processedName = OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(processedName);
                m_ColumnName = processedName;
            }
        }

        public string DisplayColumnName
        {
            get; set;
        }

        public List<ComputeSpecification> Computes { get; set; } = new List<ComputeSpecification>();

        public BreakAction Action { get; set; }

        public override int GetHashCode()
        {
            return this.ColumnName.GetHashCode();
        }

        /// <summary>
        /// Two breaks are equal when their normalized column names match ordinally, whatever their
        /// level or action; GetHashCode hashes the same name so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (!(obj is Break))
                return false;

            if (((Break)obj).ColumnName == this.ColumnName)
                return true;

            return false;
        }
        //what should appear in UI
        public override string ToString()
        {
            return "BREAK on" + this.ColumnName; ;
        }
    }

    internal class OracleSQLPlusBreakCommand : OracleSQLPlusISystemVariable
    {
        System.Text.RegularExpressions.Regex commandRegex = null;
        System.Text.RegularExpressions.Regex actinoRegex = null;

        List<Break> breaks;

        internal static string _KeywordRegex = null;

        internal List<Break> Breaks
        {
            get
            {
                return breaks;
            }
            set
            {
                breaks = value;
            }

        }

        internal Break BreakOnReport
        {
            get
            {
                return FindBreakOnLevel(BreakLevel.REPORT);
            }
        }

        /// <summary>
        /// Scans the whole list, so when several breaks share a level the last one wins; returns
        /// null when none has it.
        /// </summary>
        private Break FindBreakOnLevel(BreakLevel level)
        {
            Break breakCommand = null;
            for (int index = 0; index < this.Breaks.Count; index++)
            {
                if (this.Breaks[index].Level == level)
                {
                    breakCommand = Breaks[index];
                }
            }
            return breakCommand;
        }

        internal Break BreakOnRow
        {
            get
            {
                return FindBreakOnLevel(BreakLevel.ROW);
            }
        }

        internal bool BreaksDefined
        {
            get
            {
                if (Breaks != null && Breaks.Count > 0)
                {
                    return true;
                }
                return false;
            }
        }

        static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    // Built from Keyword on first read and cached in a static field shared by
                    // every instance; an empty value makes the next read rebuild it.
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }


        internal static string Keyword
        {
            get
            {
                return "BRE[AK]";
            }
        }

        public override string Name
        {
            get
            {
                return OracleSQLPlusConstants.BREAK;
            }
        }


        public OracleSQLPlusBreakCommand()
            : base()
        {
            m_ShowSupported = false;
            m_StoreSupported = false;
            // Everything after the keyword is captured as commandArgs, the break specification
            // that ParseSQL reads.
            string commandRegularExpression = this.GetKeywordRegex() + @"(?<commandArgs>.*)";
            commandRegex = new System.Text.RegularExpressions.Regex(commandRegularExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.CultureInvariant);
            // IgnorePatternWhitespace is set on this regex, so the spaces and line breaks inside
            // the pattern are layout only and are not matched.
            string actionRegularExpression = @" \b((?<skip>" + OracleSQLPlusHelper.GenerateShortCutRegex("S[KIP]") + @")|
                                 (?<page>page) |
                                 (?<nodup>" + OracleSQLPlusHelper.GenerateShortCutRegex("NODUP[LICATES]") + @")|
                                 (?<dup>" + OracleSQLPlusHelper.GenerateShortCutRegex("DUP[LICATES]") + @")|
                                 (?<row>row)|
                                 (?<report>report))\b";


            actinoRegex = new System.Text.RegularExpressions.Regex(actionRegularExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.CultureInvariant);

            // Starts empty so BreaksDefined, ToString and the level lookups work before any
            // command has been parsed.
            this.Breaks = new List<Break>();
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // Replaces the current list; a result that is not a List<Break> becomes null, which
            // BreaksDefined reports as false.
            breaks = result as List<Break>;

            if (this.BreaksDefined)
            {
                sQLPLUSSession.BREAK = this;
            }
            else
            {
                // A bare BREAK parses to an empty list, so the command shows the session's current
                // breaks instead of setting new ones.
                sQLPLUSSession.WriteToOutputWindow(command, sQLPLUSSession.BREAK.ToString());
            }
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            return ParseSQL(OracleSQLPlusHelper.RemoveContinuationChar(iSQLCommand.ModifiedSQL));
        }

        private List<Break> ParseSQL(string commandText)
        {
            var result = commandRegex.Match(commandText);
            var breakCollection = new List<Break>();

            if (result.Success)
            {
                bool reportBreakExist = false;
                bool rowBreakExist = false;
                // Stays null only until the first token is read; that token must be ON, and ON
                // replaces it with a fresh BreakAction.
                BreakAction action = null;
                string reportelement = string.Empty;
                int breakLevelParsed = 0;//0 reportelement yet to be parsed; 1: report element parsed

                string breakspec = result.Groups["commandArgs"].Captures[0].Value.Trim();
                if (string.IsNullOrEmpty(breakspec))
                {
                    // Bare BREAK with no arguments: the empty list makes SetValues display the
                    // existing breaks.
                    return new List<Break>();
                }

                //the word of and on and the value after it
                var breakColumnTokenwithLength = OracleSQLPlusHelper.GetFirstStringToken(breakspec.Trim());
                if (String.Equals(breakColumnTokenwithLength.Item1, "ON",
                    StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.BreakSpecStartWithON);
                }

                // Example "ON dept SKIP 1 ON REPORT": the first ON adds nothing, dept becomes the
                // element, SKIP 1 sets Skip, the second ON adds a COLUMN break for dept, and the
                // end of the text adds a REPORT break.
                while (breakspec.Length > 0)
                {
                    breakspec = breakspec.Trim();
                    breakColumnTokenwithLength = OracleSQLPlusHelper.GetFirstStringToken(breakspec);
                    // Item2 is the position just past the token; once it reaches the end, the
                    // remainder is empty and the loop stops.
                    if (breakColumnTokenwithLength.Item2 < breakspec.Length)
                    {
                        breakspec = breakspec.Substring(breakColumnTokenwithLength.Item2);
                    }
                    else
                    {
                        breakspec = string.Empty;
                    }

                    if (string.Equals(breakColumnTokenwithLength.Item1, "ON",
                        StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        // The first non-ON token after an ON is the element; the ROW and REPORT
                        // keywords choose those levels, and any other token is a column name.
                        if (breakLevelParsed == 0)
                        {
                            reportBreakExist = false;
                            rowBreakExist = false;
                            reportelement = breakColumnTokenwithLength.Item1;
                            if (string.Equals(breakColumnTokenwithLength.Item1, OracleSQLPlusConstants.ROW, StringComparison.OrdinalIgnoreCase))
                            {
                                rowBreakExist = true;
                            }
                            if (string.Equals(breakColumnTokenwithLength.Item1, OracleSQLPlusConstants.REPORT, StringComparison.OrdinalIgnoreCase))
                            {
                                reportBreakExist = true;
                            }
                            breakLevelParsed++;
                        }
                        else
                        {
                            // Tokens after the element are actions; BuildAction may take more
                            // tokens, such as the count after SKIP, from breakspec through the ref
                            // parameter.
                            BuildAction(breakColumnTokenwithLength.Item1, action, ref breakspec);
                        }
                    }

                    // An ON or the end of the text closes the pending break; at the leading ON the
                    // element is still empty, so GetBreak returns null and nothing is added.
                    if (String.Equals(breakColumnTokenwithLength.Item1, "ON",
                        StringComparison.InvariantCultureIgnoreCase) == true
                        || breakspec.Length == 0)
                    {
                        Break addCommand = GetBreak(reportelement, reportBreakExist, rowBreakExist, action);
                        if (addCommand != null)
                        {
                            breakCollection.Add(addCommand);
                        }
                        if (String.Equals(breakColumnTokenwithLength.Item1, "ON",
                            StringComparison.InvariantCultureIgnoreCase) == true)
                        {
                            breakLevelParsed = 0;
                            action = new BreakAction();
                            reportBreakExist = false;
                            rowBreakExist = false;
                        }
                    }
                    else
                    {
                        // Counts tokens after the element; later code only checks whether this
                        // count is zero.
                        breakLevelParsed++;
                    }
                }
                // Zero here means the last ON had no element after it, as in "BREAK ON" or "BREAK
                // ON a ON".
                if (breakLevelParsed == 0)
                {
                    //if no columns are mentioned in break command its an error
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.MissingColumnForBreak);
                }
            }
            return breakCollection;
        }

        internal void AssociateComputeWithBreaks(List<Break> breaks, List<ComputeSpecification> computations)
        {
            for (int index = 0; index < computations.Count; index++)
            {
                ComputeSpecification newCompute = computations[index];
                AssociateCompute(breaks, newCompute);
            }
        }

        void AssociateCompute(List<Break> breaks, ComputeSpecification newCompute)
        {
            bool computeFound = false;
            foreach (Break Break in breaks)
            {
                // Matches the break's normalized name against the compute's BreakColumn with a
                // case-sensitive ordinal comparison.
                if (string.Equals(Break.ColumnName, newCompute.BreakColumn))
                {
                    for (int index = 0; index < Break.Computes.Count; index++)
                    {
                        ComputeSpecification compute = Break.Computes[index];
                        // A compute on the same column replaces the existing entry in place, so
                        // each break keeps one compute per column.
                        if (string.Equals(compute.ColumnName, newCompute.ColumnName))
                        {
                            Break.Computes[index] = newCompute;
                            computeFound = true;
                            break;
                        }
                    }
                    if (!computeFound)
                    {
                        Break.Computes.Add(newCompute);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an empty element; otherwise the level comes from the ROW/REPORT flags,
        /// falling back to COLUMN.
        /// </summary>
        Break GetBreak(string reportelement, bool reportBreakExist, bool rowBreakExist, BreakAction action)
        {
            Break addCommand = null;
            if (!string.IsNullOrEmpty(reportelement))
            {
                if (reportBreakExist)
                {
                    addCommand = new Break() { ColumnName = reportelement, Action = action, Level = BreakLevel.REPORT };
                }
                else if (rowBreakExist)
                {
                    addCommand = new Break() { ColumnName = reportelement, Action = action, Level = BreakLevel.ROW };
                }
                else
                {
                    addCommand = new Break() { ColumnName = reportelement, Action = action, Level = BreakLevel.COLUMN };
                }
            }
            return addCommand;
        }

        void BuildAction(string actiontoken, BreakAction action, ref string breakspec)
        {
            // Match is used without anchors on a single token; a token that matches none of the
            // alternatives raises UnknownBreakOption naming that token.
            var result = actinoRegex.Match(actiontoken);

            Tuple<string, int> token = null;
            if (result.Success)
            {
                int lines;

                // Numbered groups such as "0", and the row and report groups, fall through to
                // default and change nothing.
                foreach (var group in actinoRegex.GetGroupNames())
                {
                    if (!(result.Groups[group].Success))
                    {
                        continue;
                    }

                    switch (@group)
                    {
                        case "skip":
                            // Skips any further SKI/SKIP words and stores the first integer as
                            // Skip. For "SKIP PAGE" the PAGE token stops the loop, Skip stays 0,
                            // and the outer parse later reads PAGE as its own action.
                            while (breakspec.Length > 0)
                            {
                                breakspec = breakspec.Trim();

                                token = OracleSQLPlusHelper.GetFirstStringToken(breakspec);
                                if (string.Equals(token.Item1, OracleSQLPlusConstants.SKI, StringComparison.InvariantCultureIgnoreCase) ||
                                    string.Equals(token.Item1, OracleSQLPlusConstants.SKIP, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    breakspec = breakspec.Substring(token.Item2);
                                }
                                else
                                {
                                    if (int.TryParse(token.Item1, out lines))
                                    {
                                        action.Skip = lines;
                                        breakspec = breakspec.Substring(token.Item2);
                                        break;
                                    }
                                    else
                                    {
                                        //break out of loop if any new break option encountered
                                        break;
                                    }
                                }
                            }
                            break;
                        case "page":
                            // Takes PAGE words and integers, so "PAGE 3 NODUP" takes the 3 and
                            // stops at NODUP; the number is not stored.
                            while (breakspec.Length > 0)
                            {
                                breakspec = breakspec.Trim();
                                token = OracleSQLPlusHelper.GetFirstStringToken(breakspec);
                                if (string.Equals(token.Item1, OracleSQLPlusConstants.PAGE, StringComparison.InvariantCultureIgnoreCase) ||
                                    (int.TryParse(token.Item1, out lines)))
                                {
                                    breakspec = breakspec.Substring(token.Item2);
                                }
                                else
                                {
                                    //break out of loop if any new break option encountered
                                    break;
                                }
                            }
                            action.SkipPage = true;
                            break;
                        case "nodup":
                            action.Duplicate = false;
                            break;
                        case "dup":
                            action.Duplicate = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UnknownBreakOption, actiontoken);
            }
        }

        /// <summary>
        /// Produces the localized "not defined" text only when there are no breaks at all;
        /// otherwise it builds the BREAK clause from the level lookups and the list.
        /// </summary>
        public override string ToString()
        {
            var breakClause = new StringBuilder();

            if (this.BreakOnReport == null && this.BreakOnRow == null)
            {
                if (this.Breaks == null || this.Breaks.Count == 0)
                {
                    breakClause.Append(ZalraNia.Localization.LocalizedResources.BreaksNotDefined);
                    return breakClause.ToString();
                }
            }

            breakClause.Append(OracleSQLPlusConstants.BREAK);

            //report level
            breakClause.Append(this.GetBreakSpec(this.BreakOnReport));

            // Column-level breaks go between the report break and the row break, in list order.
            foreach (Break brk in this.Breaks)
            {
                if (brk.Level == BreakLevel.REPORT || brk.Level == BreakLevel.ROW)
                {
                    continue;
                }
                breakClause.Append(this.GetBreakSpec(brk));
            }

            //row level
            breakClause.Append(this.GetBreakSpec(this.BreakOnRow));
            return breakClause.ToString();
        }

        /// <summary>
        /// Returns an empty string for null; otherwise it writes "on", the name, then SKIP with its
        /// count when above zero, PAGE when set, and DUP or NODUP.
        /// </summary>
        string GetBreakSpec(Break breakClause)
        {
            var spec = new StringBuilder();

            if (breakClause != null)
            {
                spec.Append(OracleSQLPlusConstants.SPACE);
                spec.Append(("ON").ToLowerInvariant());
                spec.Append(OracleSQLPlusConstants.SPACE);
                // Uses the display name without quotes, so the user's original case is shown
                // rather than the normalized name.
                spec.Append(OracleSQLPlusHelper.RemoveQuotesFromStringIfQuoted(breakClause.DisplayColumnName)).Append(OracleSQLPlusConstants.SPACE);

                if (breakClause.Action.Skip > 0)
                {
                    spec.Append(OracleSQLPlusConstants.SKIP).Append(OracleSQLPlusConstants.SPACE).Append(breakClause.Action.Skip).Append(OracleSQLPlusConstants.SPACE);
                }

                if (breakClause.Action.SkipPage)
                {
                    spec.Append(OracleSQLPlusConstants.PAGE).Append(OracleSQLPlusConstants.SPACE);
                }

                if (breakClause.Action.Duplicate)
                {
                    spec.Append(OracleSQLPlusConstants.DUP).Append(OracleSQLPlusConstants.SPACE);
                }
                else
                {
                    // NODUP is appended without the trailing space that DUP gets.
                    spec.Append(OracleSQLPlusConstants.NODUP);
                }
                spec.AppendLine();
                // Each clause ends with a line break followed by ten spaces of indentation before
                // whatever is appended next.
                spec.Append(new string(OracleSQLPlusConstants.SPACE, 10));
            }
            return spec.ToString();
        }

        /// <summary>
        /// Empties the current list in place, so any other reference to the same list sees it
        /// cleared too.
        /// </summary>
        public void ClearBreaks()
        {
            if (this.Breaks != null)
            {
                Breaks.Clear();
            }
        }

        /// <summary>
        /// Attaches the given computes to this command's current breaks by column name.
        /// </summary>
        internal void Update(List<ComputeSpecification> list)
        {
            AssociateComputeWithBreaks(this.Breaks, list);
        }

        /// <summary>
        /// Looks for a compute on the given column across the breaks that are the dictionary keys;
        /// the dictionary values are not read.
        /// </summary>
        internal static ComputeSpecification IsComputeDefined(Dictionary<Break, string> breaksforCurrentTable, string currentTableColumnName)
        {
            ComputeSpecification computeToBeApplied = null;
            foreach (var brk in breaksforCurrentTable)
            {
                foreach (var compute in brk.Key.Computes)
                {
                    if (String.Equals(compute.ColumnName, currentTableColumnName))
                    {
                        computeToBeApplied = compute;
                        // Only the inner loop ends here, so a later break with a matching compute
                        // replaces the result; the returned compute comes from the last matching
                        // break enumerated, or is null when none matches.
                        break;
                    }
                }
            }
            return computeToBeApplied;
        }
    }

    internal class BreakAction
    {
        internal int Skip { get; set; }
        internal bool Duplicate { get; set; }
        internal bool SkipPage { get; set; }

        public BreakAction()
        {
            // Defaults are no skipped lines, no page skip and NODUP; GetBreakSpec prints NODUP for
            // any action left with these defaults.
            SkipPage = false;
            Duplicate = false;
            Skip = 0;
        }
    }
}
