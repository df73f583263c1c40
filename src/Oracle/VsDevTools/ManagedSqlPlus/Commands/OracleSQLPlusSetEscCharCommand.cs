/*
 * Implements ESCCHAR, which controls substitution in file paths passed to Escape. The static
 * constructor builds two tables. One maps the @ and ? markers to the ORACLE_SID and ORACLE_HOME
 * values read at type initialization; the other holds per-platform regexes for %NAME% and $NAME
 * environment references. Escape(content) applies both tables but skips a marker or pattern
 * matching the current character while ESCCHAR is on. Evaluator resolves each matched name from
 * the environment or throws ENVIRONMENT_VARIABLE_NOT_FOUND. Parse yields (on, character),
 * SetValues stores this instance as the session's SET_ESCCHAR, and the three-argument Escape calls
 * through that session instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;


namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This class contains method and properties for ESCCHAR command
    /// </summary>
    internal class OracleSQLPlusSetEscCharCommand : OracleSQLPlusISystemVariable
    {
        //Regext for replaceable parameter and environment variable
        private static Dictionary<string, Tuple<string, string>> m_replacableCharacterAndValuePair;
        /// <summary>
        /// Every platform entry is applied in Escape whatever the running OS, so both %NAME% and
        /// $NAME forms are expanded everywhere.
        /// </summary>
        private static Dictionary<OSPlatform, List<string>> m_envVarReplaceList;
        private static string _KeywordRegex;
        /// <summary>
        /// Keyword to be used in Command Reference Page
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "ESCCH[AR]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetEscCharCommand.Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// This sections lists out all 
        ///  1. replaceable parameters which is supported by the  ESCCHAR command
        ///  2. Environment variables on different platform which is supported by the ESCCHAR command
        /// </summary>
        static OracleSQLPlusSetEscCharCommand()
        {
            m_replacableCharacterAndValuePair = new Dictionary<string, Tuple<string, string>>();
            // Item1 is the literal marker and Item2 the environment value read once when the type
            // initializes. Later changes to ORACLE_SID are therefore not seen by Escape.
            m_replacableCharacterAndValuePair["@"] = new Tuple<string, string>("@", System.Environment.GetEnvironmentVariable("ORACLE_SID"));
            // For ?, Item1 is a regex capturing a following name. When ORACLE_HOME is unset
            // (null), Escape runs this regex through Evaluator instead of doing a literal replace.
            m_replacableCharacterAndValuePair["?"] = new Tuple<string, string>(@"\?\s*(?<variableName>[^\s\\/]+)", System.Environment.GetEnvironmentVariable("ORACLE_HOME"));

            m_envVarReplaceList = new Dictionary<OSPlatform, List<string>>();
            // Matches %NAME% with optional whitespace inside the percent signs; the name excludes
            // whitespace and slashes.
            m_envVarReplaceList.Add(OSPlatform.Windows, 
                new List<String>() 
                { 
                    @"%\s*(?<variableName>[^\s\\/]+)\s*%" 
                });
            // Linux and OSX share the same $NAME pattern, whose names start with a letter or
            // underscore.
            m_envVarReplaceList.Add(OSPlatform.Linux, 
                new List<String>() 
                {
                    @"\$\s*(?<variableName>([a-zA-Z_]+[a-zA-Z0-9_]*))"
                });
            m_envVarReplaceList.Add(OSPlatform.OSX, 
                new List<String>() 
                { 
                    @"\$\s*(?<variableName>([a-zA-Z_]+[a-zA-Z0-9_]*))" 
                });
        }

        /// <summary>
        /// Gets or sets the   On Value.
        /// </summary>
        public bool On { get; set; }
        /// <summary>
        ///  Initializes a new instance of the OracleSQLPlusSetEscCharCommand class.
        /// </summary>
        public OracleSQLPlusSetEscCharCommand()
        {
            On = false;
        }
        #region ISQLPlusCommand Members

        /// <summary>
        /// Sets the values of ESCCHAR variable
        /// </summary>
        /// <param name="result"></param>
        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {

            // Hard cast: any object other than the Tuple<bool, string> that Parse returns throws
            // InvalidCastException.
            Tuple<bool, string> parsingResult = (Tuple<bool, string>)result;

            this.On = parsingResult.Item1;
            this.EscapedChar = parsingResult.Item2;


            sQLPLUSSession.SET_ESCCHAR = this;
        }

        /// <summary>
        /// This method parses the input for SET ESCCHAR command
        /// </summary>
        /// <param name="iSQLCommand"></param>
        /// <returns>ON flag and escape character</returns>
        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            bool isEscCharOn = false;
            string escapedChar = string.Empty;
            OracleSQLPlusCommandParser optionparser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult parseResult = optionparser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            // Null means the text was neither ON nor OFF, so it becomes the escape character
            // itself; SET ESCCHAR $ gives (true, "$"). ON also lands in this branch with the
            // option text as the character, and OFF gives (false, empty).
            bool? isOn = OracleSQLPlusHelper.ValidateOnOffCOMMAND(parseResult.OptionResults[0].Result);
            if (isOn == null || isOn == true)
            { 
                    isEscCharOn = true;
                    escapedChar = parseResult.OptionResults[0].Result;
                
            }

            this.GetNextCommandStartIndex = (() => parseResult.NextCommandIndex);
            return new Tuple<bool, string>(isEscCharOn, escapedChar);
        }

        /// <summary>
        /// Name representation of ESCCHAR  Command
        /// </summary>
        public override string Name
        {
            get { return "ESCCHAR"; }
        }
        #endregion

        /// <summary>
        /// Gets or sets the ESCCHAR value
        /// </summary>
        public string EscapedChar { get; set; }

        #region ISQLPlusSystemVariable Members

        /// <summary>
        /// Shows the value of ESCCHAR  variable
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            
            return OracleSQLPlusHelper.GetSetCharCommandShowMessage(OracleSQLPlusConstants.ESCCHAR.ToLowerInvariant(), On, EscapedChar);
            
        }
        #endregion

        /// <summary>
        /// Gets Oracle Environment Variable ORACLE_SID
        /// </summary>
        public static string ORACLE_SID
        {
            // Read from the environment on every access, unlike the value cached in the static
            // table.
            get { return System.Environment.GetEnvironmentVariable("ORACLE_SID"); }
        }
        /// <summary>
        /// This method evaluates the value of EscapedChar and does the
        /// variable substitution for SPOOL, @, @@ commands
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private string Escape(string content)
        {
            string escapedContent = content;
            foreach (KeyValuePair<string, Tuple<string, string>> kvp in m_replacableCharacterAndValuePair)
            {
               
                // A marker is skipped only when ESCCHAR is on and equals that marker, ignoring
                // case. With ESCCHAR @ on, @ stays literal while ? is still processed.
                if (!(On==true && kvp.Key.Equals(EscapedChar, StringComparison.OrdinalIgnoreCase)))
                {
                    if (kvp.Value.Item2 != null)
                    {
                        // Replaces every occurrence of the marker with the cached environment
                        // value.
                        escapedContent = escapedContent.Replace(kvp.Key, kvp.Value.Item2);
                    }
                    else
                    {
                        escapedContent = Regex.Replace(escapedContent, kvp.Value.Item1, Evaluator, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
                    }
                }
            }
            //Replace all the environment variables 
            foreach (KeyValuePair<OSPlatform, List<string>> kvp1 in m_envVarReplaceList)
            {
                // Dependent variable substitution for a specific platform
                foreach (var replaceRegEx in kvp1.Value)
                {
                    // The leading backslash is trimmed before comparing. So with ESCCHAR $ on,
                    // "\$..." becomes "$..." and the $NAME pattern is skipped; with % on, the
                    // Windows pattern is skipped.
                    if (On == true && !string.IsNullOrEmpty(EscapedChar) && replaceRegEx.TrimStart('\\').StartsWith(EscapedChar, StringComparison.Ordinal))
                    {
                        continue;
                    }
                    // Each match goes to Evaluator, which throws if the named variable is unset or
                    // empty.
                    escapedContent = Regex.Replace(escapedContent, replaceRegEx, Evaluator, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
                }
            }
            return escapedContent;
        }

        public string Evaluator(Match m)
        {
            string result = string.Empty;
            // A match with an empty variableName group is replaced by an empty string.
            if (!string.IsNullOrEmpty(m.Groups["variableName"].Value))
            {
                result = m.Groups["variableName"].Value;
                // An unset or empty variable is treated as an error rather than left in place or
                // replaced by its name.
                if (!string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable(m.Groups["variableName"].Value)))
                {
                    result = System.Environment.GetEnvironmentVariable(m.Groups["variableName"].Value);
                }
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.ENVIRONMENT_VARIABLE_NOT_FOUND);
                }
            }
            return result;

        }
        internal string Escape(string commandName, string inputFilePath, OracleSQLPlusSession sQLPLUSSession)
        {
            string escape = string.Empty;
            try
            {
                // Delegates to the session's SET_ESCCHAR instance, not necessarily this one, so
                // the session's current on state and character decide the result.
                escape = sQLPLUSSession.SET_ESCCHAR.Escape(inputFilePath);
            }
            catch (OracleSQLPlusException ex)
            {
                // For SPOOL, a missing variable becomes CANNOT_CREATE_SPOOL_FILE. For any other
                // command it is caught and the method returns an empty string; other error codes
                // are rethrown.
                if (ex.ErrorCode == OracleSQLPlusErrorCode.ENVIRONMENT_VARIABLE_NOT_FOUND)
                {
                    if (commandName == OracleSQLPlusConstants.SPOOL)
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.CANNOT_CREATE_SPOOL_FILE);
                }
                else
                {
                    throw;
                }
            }
            return escape;
        }
        internal override string StoreString
        {
            // When on, the character is written in double quotes, so $ appears as "$"; when off,
            // OFF is written in place of the character.
            get { return string.Format( On ? "set {0} \"{1}\"" : "set {0} {1}", OracleSQLPlusConstants.ESCCHAR.ToLowerInvariant(), On ? this.EscapedChar : OracleSQLPlusConstants.OFF.ToUpperInvariant()); }
        }

        internal static void RaiseParsingError(string commandtext)
        {
            // Text equal to ON (case-sensitive ordinal comparison) or exactly one character long
            // reports a syntax error. Any other text, including null or empty, reports the length
            // error carrying that text.
            if (!string.IsNullOrEmpty(commandtext) && (string.Equals(commandtext, OracleSQLPlusConstants.ON) || commandtext.Length == 1))
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_ESCCHAR_SYNTAX_ERROR);
            }
            else
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_ESCCHAR_Input_Length_ERROR, commandtext);
            }
        }
    }
}
