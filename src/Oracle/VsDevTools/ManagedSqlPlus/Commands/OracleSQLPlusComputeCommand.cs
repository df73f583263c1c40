using System;
using System.Collections.Generic;
using Oracle.VsDevTools.ManagedSqlPlus;
using System.Text.RegularExpressions;
using System.Text;
using ZalraNia.Localization;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This Class implements the COMPUTE command.
    /// This command defines summary computations that are reported when a break is encountered.
    /// This class provides the implementation for all the compute options that
    /// can be specified as part of the compute command
    /// </summary>
    internal class OracleSQLPlusComputeCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Cache for the keyword pattern, filled on the first read of KeywordRegex. Null or empty
        /// counts as not built, so assigning either makes the next read generate the pattern again
        /// from Keyword.
        /// </summary>
        internal static string _KeywordRegex;

        private Regex commandRegex;
        private Regex regexFunction;

        /// <summary>
        /// Event to be raised when COMPUTE is changed.
        /// </summary>
        public event EventHandler<ComputeEventArgs> ComputeChanged;

        //Local list to store all the compute specs
        //The compute specs are added one by one
        //via each compute keyword
        //The clear command removes the elements
        internal List<ComputeSpecification> ComputeSpecs { get; set; }

        //Returns if any computes are defined
        internal bool ComputesDefined
        {
            get { return ComputeSpecs.Count > 0 ? true : false; }
        }

        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }
                return _KeywordRegex;
            }
            set { _KeywordRegex = value; }
        }

        internal static string Keyword
        {
            get { return @"COMP[UTE]"; }
        }

        public override string Name
        {
            get { return OracleSQLPlusConstants.COMPUTE; }
        }

        public OracleSQLPlusComputeCommand()
        {
            m_ShowSupported = false;
            m_StoreSupported = false;

            ComputeSpecs = new List<ComputeSpecification>();

            // The commandArgs group takes everything after the keyword. Singleline is not set, so
            // "." stops at the first line break, and anything on later lines is not captured.
            string regexRequest = GetKeywordRegex() + @"(?<commandArgs>.*)";

            // IgnorePatternWhitespace is on, so any literal space inside the generated keyword
            // pattern is ignored rather than matched.
            commandRegex = new Regex(regexRequest, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

            //To extract all the different COMPUTE functions like AVG, SUM, VARIANCE etc
            regexFunction = new Regex(@"\b(
                                (?<avg>AVG)|
                                (?<count>" + OracleSQLPlusHelper.GenerateShortCutRegex("COU[NT]") + @")|
                                (?<min>" + OracleSQLPlusHelper.GenerateShortCutRegex("MIN[IMUM]") + @")|
                                (?<max>" + OracleSQLPlusHelper.GenerateShortCutRegex("MAX[IMUM]") + @")|
                                (?<number>" + OracleSQLPlusHelper.GenerateShortCutRegex("NUM[BER]") + @")|
                                (?<sum>SUM) |
                                (?<std>STD) |
                                (?<var>" + OracleSQLPlusHelper.GenerateShortCutRegex("VAR[IANCE]") + @")
                                )\b", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Merges the parsed specs into the session's COMPUTE list. An empty list stands for a bare
        /// COMPUTE and only prints the current definitions. A spec whose OF and ON columns match an
        /// existing one replaces it. The replacement goes to the end of the list rather than into
        /// the old position, and that order is what the listing shows.
        /// </summary>
        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            //method to set SQLPlus setting that are changed at runtime
            //appropriately
            List<ComputeSpecification> computeSpecs = result as List<ComputeSpecification>;

            if (computeSpecs != null)
            {
                //Read the SQLPlus instance"s compute specs
                List<ComputeSpecification> instanceComputeSpecs = sQLPLUSSession.COMPUTE.ComputeSpecs;

                //Check if result contains no compute specs(i.e)just a command"COMPUTE"
                if (computeSpecs.Count <= 0)
                {
                    //Display all the computes
                    sQLPLUSSession.WriteToOutputWindow(command, sQLPLUSSession.COMPUTE.ToString());
                    // Returning here means that listing the definitions never raises
                    // ComputeChanged.
                    return;
                }

                foreach (ComputeSpecification newComputeSpec in computeSpecs)
                {
                    //For each compute spec   
                    //check if there is a compute spec for the same column
                    ComputeSpecification oldComputeSpec = instanceComputeSpecs.Find(
                        delegate(ComputeSpecification old)
                        {
                            // Both names must match. The compared values are the normalized ones
                            // from the ComputeSpecification setters, so case processing and quote
                            // removal apply. The same OF column under a different ON column is
                            // kept as a separate spec.
                            return (old.ColumnName == newComputeSpec.ColumnName) && (old.BreakColumn == newComputeSpec.BreakColumn);
                        });
                   //if a compute spec exists for the same column
                   //replace the old spec with the new one
                    if (oldComputeSpec != null)
                        instanceComputeSpecs.Remove(oldComputeSpec);

                    //Add the new spec
                        instanceComputeSpecs.Add(newComputeSpec);
                }
            }

            // This is also raised when result is not a list. The handler receives this instance's
            // own list object, not a copy, so later changes and ClearComputes show through it.
            RaiseComputeChanged(ComputeSpecs);

        }

        /// <summary>
        /// Method to raise Compute Event.
        /// </summary>
        private void RaiseComputeChanged(List<ComputeSpecification> list)
        {
            if (this.ComputeChanged != null)
            {
                this.ComputeChanged(this,
                new ComputeEventArgs { Computes = list });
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

        /// <summary>
        /// Parses the sql for the COMPUTE command.
        /// This method executes the regular expression on the input sql to break the
        /// compute command into logical groups
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns></returns>
        private List<ComputeSpecification> ParseSQL(string commandText)
        {
            Match commandMatch = commandRegex.Match(commandText);
            List<ComputeSpecification> localcomputeSpecs = new List<ComputeSpecification>();
            // A failed match and empty arguments both return an empty list. SetValues treats that
            // as a request to list the computes.
            if (commandMatch.Success)
            {
                //Capture the compute args                
                string computeArgs = commandMatch.Groups["commandArgs"].Captures[0].Value.Trim();

                //If no args, just return
                if (string.IsNullOrEmpty(computeArgs))
                {
                    return localcomputeSpecs;
                }

                //get the compute specs from the arge
                localcomputeSpecs = GetComputeSpecs(computeArgs);

            }
            return localcomputeSpecs;
        }

        /// <summary>
        /// Identifies the compute function name from the token
        /// </summary>
        /// <param name="token"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        private string GetFunctionNameFromToken(string token, Match match)
        {
            // The name stays empty when no named group succeeded. GetGroupNames also returns the
            // numbered groups, and these fall through to default. The returned names are what
            // ComputeFunction later tests against its short-cut patterns and what ToString prints.
            // So "min" becomes "minimum" and "number" becomes "NUMBER".
            string name = string.Empty;
            //Identify the matching group
            foreach (string groupName in regexFunction.GetGroupNames())
            {
                if (match.Groups[groupName].Success)
                {
                    //Identified matching group
                    //Associate the group with the
                    //appropriate compute func
                    switch (groupName)
                    {
                        case "avg":
                            name = "avg";
                            break;
                        case "count":
                            name = "count";
                            break;
                        case "min":
                            name = "minimum";
                            break;
                        case "max":
                            name = "maximum";
                            break;
                        case "number":
                            name = "number".ToUpperInvariant();
                            break;
                        case "sum":
                            name = "sum";
                            break;
                        case "std":
                            name = "std";
                            break;
                        case "var":
                            name = "variance";
                            break;
                        default:
                            break;
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// This method parses the compute function list.
        /// It can parse one or more compute function one after the other
        /// 
        ///     The syntax for a compute function list is 
        ///     function1 [LABEL Label1] . . . functionN [LABEL LabelN] OF {expr | column | alias} ON {expr | column | alias};
        /// </summary>
        /// <param name="computespec"></param>
        /// <returns></returns>
        internal List<ComputeFunction> GetComputeFunctions(ref string computespec)
        {
            //The list to store the functions
            List<ComputeFunction> computeFuncs = new List<ComputeFunction>();

            string funcName = string.Empty;
            string labelText = string.Empty;

            //Tuple for storing the function name as
            //well as the index upto which the string is scanned
            Tuple<string, int> firstToken = null;

            //Used to store the result of regular expression match against
            //final and matching compute function
            Match match = null;

            // computespec is consumed in place. On return it is trimmed and starts at the first
            // token that is neither a function nor a label, normally OF, which GetComputeSpecs
            // reads next.
            computespec = computespec.Trim();

            //Loop through and extract all the computes specs from
            //the command text
            
            while (computespec.Length > 0)
            {
                //Get the first string token
                //If the token obtained matches a function
                //then remove the first token and scan for label and function name
                //else skip to next step(this is controlled via regex)
                firstToken = OracleSQLPlusHelper.GetFirstStringToken(computespec, true, true);

                //Scan for the first function in the token
                match = regexFunction.Match(firstToken.Item1);

                //If no match, this means no function defined
                //hence break out of the loop
                if (!match.Success)
                {
                    // The non-function token is not removed. It stays at the front of computespec
                    // for the caller.
                    break;
                }

                //If a match is found
                //then obtain the matching group
                //and associate it will the appropriate compute function
                funcName = GetFunctionNameFromToken(firstToken.Item1.Trim(), match);
                
                //Remove the first string token after processing it
                //and continue scanning for more functions
                computespec = computespec.Trim().Substring(firstToken.Item2).Trim();

                //Once the function is identified
                //now check if a label is present
                firstToken = OracleSQLPlusHelper.GetFirstStringToken(computespec, returnEscapedString: true, removeQuotes: true);
                
                //Check if a label exists
                if (string.Equals(firstToken.Item1, OracleSQLPlusConstants.LABEL, StringComparison.InvariantCultureIgnoreCase))
                {
                    //A label exists
                    //remove the label keyword and extract the label text

                    //Remove the Label keyword
                    computespec = computespec.Trim().Substring(firstToken.Item2).Trim();

                    //Extract the label text
                    firstToken = OracleSQLPlusHelper.GetFirstStringToken(computespec, returnEscapedString: true, removeQuotes: true);

                    //Label text
                    labelText = firstToken.Item1.Trim();
                    
                    //Remove the label text
                    computespec = computespec.Trim().Substring(firstToken.Item2).Trim();
                }
                else
                {
                    //No label declared, the function name is used as label
                    labelText = funcName.ToString();
                }

                // Without LABEL, the label is the mapped name. For example, "SUM LABEL Total MIN
                // OF sal ON dept" yields (sum, Total) and (minimum, minimum).
                computeFuncs.Add(new ComputeFunction(funcName, labelText));
            }
            //Check if there are any compute funcs defined
            //if yes, return else raise an error
            if (computeFuncs.Count == 0)
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.NoComputeFunctions, null);
            else
                return computeFuncs;
        }

        /// <summary>
        /// Writes one line per spec in the form "COMPUTE fn LABEL text ... OF col ON brk". It uses
        /// the display values as typed rather than the normalized names. LABEL is printed for every
        /// function, including those whose label was defaulted.
        /// </summary>
        public override string ToString()
        {
            StringBuilder returnbuffer = new StringBuilder();
            if (ComputeSpecs.Count > 0)
            {
                foreach (ComputeSpecification c in ComputeSpecs)
                {
                    returnbuffer.Append(OracleSQLPlusConstants.COMPUTE).Append(OracleSQLPlusConstants.SPACE);
                    foreach (ComputeFunction f in c.ComputeFunctions)
                    {
                        returnbuffer.Append(f.Name).Append(OracleSQLPlusConstants.SPACE);
                        returnbuffer.Append(OracleSQLPlusConstants.LABEL).Append(OracleSQLPlusConstants.SPACE).Append(f.DisplayLabelText).Append(OracleSQLPlusConstants.SPACE);
                    }
                    returnbuffer.Append(OracleSQLPlusConstants.OF).Append(OracleSQLPlusConstants.SPACE);
                    returnbuffer.Append(c.DisplayColumn).Append(OracleSQLPlusConstants.SPACE);
                    returnbuffer.Append("ON").Append(OracleSQLPlusConstants.SPACE);
                    returnbuffer.Append(c.BreakDisplayColumn);
                    returnbuffer.AppendLine();
                }
            }
            else
            {
                returnbuffer.Append(LocalizedResources.NoComputeDefined);
            }
            return returnbuffer.ToString();
        }

        /// <summary>
        /// This compute method extracts the column names
        /// after the OF or ON keyword in a compute spec
        ///     The syntax for the compute spec is as below
        ///     {OF | ON}
        /// </summary>
        /// <param name="ofCol"></param>
        /// <param name="computeSpec"></param>
        /// <returns></returns>
        private List<string> GetColumns(bool ofCol, ref string computeSpec)
        {
            // For OF (ofCol true), tokens are read until ON, which is left in computeSpec, and a
            // second OF throws. For ON, every remaining token is taken and either keyword throws.
            // At least one column is required in both cases, and computeSpec is left trimmed.
            List<string> columns = new List<string>();
            Tuple<string, int> firstToken = null;
            while (computeSpec.Length > 0)
            {
                firstToken = OracleSQLPlusHelper.GetFirstStringToken(computeSpec, returnEscapedString: true, removeQuotes: true);
                if (ofCol == true)
                {
                    if (string.Equals(firstToken.Item1, OracleSQLPlusConstants.OF, StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ComputeONOFAlreadySpecified, new object[] { OracleSQLPlusConstants.OF });
                    }
                    else if (string.Equals(firstToken.Item1, "ON", StringComparison.InvariantCultureIgnoreCase))
                    {
                        break;
                    }
                }
                else
                {
                    if (string.Equals(firstToken.Item1, "ON", StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ComputeONOFAlreadySpecified, new object[] { "ON" });
                    }
                    if (string.Equals(firstToken.Item1, OracleSQLPlusConstants.OF, StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ComputeONOFAlreadySpecified, new object[] { OracleSQLPlusConstants.OF });
                    }
                }


                //Add the columns
                columns.Add(firstToken.Item1.Trim());
                //Post subtract the columns
                computeSpec = computeSpec.Trim().Substring(firstToken.Item2).Trim();
            }
            if (columns.Count == 0)
            {
                if (ofCol == true)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.MissingColsForONOFFKeyword, new object[] { "OFF" });
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.MissingColsForONOFFKeyword, new object[] { "ON" });
                }
            }
            return columns;
        }
        /// <summary>
        /// This method gets the compute specs defined in the compute command arguments
        /// </summary>
        /// <returns></returns>
        private List<ComputeSpecification> GetComputeSpecs( string strcomputespec)
        {
            //Local list to store the compute specs
            Tuple<string, int> firstToken = null;

            //Parse the compute functions
            List<ComputeFunction> computeFuncs = GetComputeFunctions(ref strcomputespec);

            //Continue parsing to extract the OF tokens and then ON tokens
            firstToken = OracleSQLPlusHelper.GetFirstStringToken(strcomputespec.Trim(), returnEscapedString: true, removeQuotes: true);
            // After the functions, the next token must be OF. If nothing is left, ONOFFKeyword is
            // raised; any other token raises UnKnownComputeOption naming that token.
            if (string.Equals(firstToken.Item1, OracleSQLPlusConstants.OF, StringComparison.InvariantCultureIgnoreCase))
            {
                // Item2 was measured on a trimmed copy. The index still fits because
                // GetComputeFunctions returns the text already trimmed.
                strcomputespec = strcomputespec.Substring(firstToken.Item2).Trim();
            }
            else
            {
                if (strcomputespec.Length == 0)
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ONOFFKeyword, null);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UnKnownComputeOption, new object[] { firstToken.Item1 });
                }
            }
            //Extract the OF Columns
            List<string> OfColumns = GetColumns(true, ref strcomputespec);

            //Extract the ON Columns
            firstToken = OracleSQLPlusHelper.GetFirstStringToken(strcomputespec.Trim(), returnEscapedString: true, removeQuotes: true);
            // GetColumns for OF stops only at ON or at the end of the text, so the only other case
            // here is empty text. For example, "SUM OF sal" with no ON raises MissingONKeyword.
            if (string.Equals(firstToken.Item1, "ON", StringComparison.InvariantCultureIgnoreCase))
            {
                strcomputespec = strcomputespec.Substring(firstToken.Item2).Trim();
            }
            else if(strcomputespec.Length == 0)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.MissingONKeyword,null);
            }

            List<string> OnColumns = GetColumns(false, ref strcomputespec);

            List<ComputeSpecification> returnList = new List<ComputeSpecification>();

            // Every OF column is paired with every ON column, so "OF a b ON x y" gives four specs:
            // (a,x), (a,y), (b,x) and (b,y). All of them share the one computeFuncs list object.
            foreach (string OfColumn in OfColumns)
            {
                foreach (string OnColumn in OnColumns)
                {
                    //aggregate all these values to be stored as objects of ComputeSpecification
                    ComputeSpecification computeSpec = new ComputeSpecification();
                    computeSpec.ColumnName = OfColumn;
                    computeSpec.BreakColumn = OnColumn;
                    computeSpec.ComputeFunctions = computeFuncs;
                    returnList.Add(computeSpec);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Method to clear all the current computes.
        /// </summary>
        public void ClearComputes()
        {
            // Clears the list in place without raising ComputeChanged. Anyone holding the list,
            // including earlier event args, sees it empty.
            if (this.ComputeSpecs != null)
            {
                this.ComputeSpecs.Clear();
            }
        }
    }

    /// <summary>
    /// EventArgs class for COMPUTE event.
    /// </summary>
    internal class ComputeEventArgs : EventArgs
    {
        //Local list to store all the compute specs
        public List<ComputeSpecification> Computes { get; set; }
    }
}
