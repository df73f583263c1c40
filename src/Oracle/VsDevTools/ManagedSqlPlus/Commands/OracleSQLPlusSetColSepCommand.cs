/*
 * Holds the COLSEP string placed between output columns, a single space by default. Parse runs the
 * SET text through the shared command parser and returns the first option's raw text. SetValues
 * stores that text and installs this object as the session's SET_COLSEP. ToString renders the name
 * and separator through the helper's quoted-message format.
 */
using Oracle.VsDevTools.ManagedSqlPlus.Commands;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Describes COLSEP system variable
    /// </summary>
    internal class OracleSQLPlusSetColSepCommand : OracleSQLPlusISystemVariable
    {
        #region Fields

        /// <summary>
        /// Static regex cache shared by all instances, filled lazily by KeywordRegex.
        /// </summary>
        private static string _KeywordRegex = null;

        #endregion Fields

        #region Constructors

        public OracleSQLPlusSetColSepCommand()
        {
            // A single space is the default separator.
            this.Seprator = " ";
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Name of the COLSEP variable
        /// </summary>
        public override string Name
        {
            get
            {
                return "COLSEP";
            }
        }

        /// <summary>
        /// Holds the separator text as given. It can be longer than one character.
        /// </summary>
        public string Seprator { get; set; }

        /// <summary>
        /// Shortcut of colsep system variable
        /// </summary>
        internal static string Keyword
        {
            get
            {
                // This keyword has no bracketed optional part, so only the full name is used to
                // build the regex.
                return "COLSEP";
            }
        }

        /// <summary>
        /// Regex of shortcut of colsep
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                // The regex is rebuilt whenever the cache is null or empty.
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
                }

                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }

        #endregion Properties

        #region Methods

        protected override void SetValues(
            OracleSQLPlusISQLCommand command, object result,
            OracleSQLPlusSession sQLPLUSSession)
        {
            // The parse result is cast straight to string. Neither its length nor its content is
            // checked here.
            this.Seprator = (string)result;

            // Installing this instance in the session makes the new separator apply to later
            // output.
            sQLPLUSSession.SET_COLSEP = this;
        }

        public override string ToString()
        {
            // The separator is passed to the helper together with the variable name, which
            // produces the quoted message.
            return OracleSQLPlusHelper.GetSingleArgumentQuotedMessage(this.Name, this.Seprator);
        }

        /// <summary>
        /// Returns the shortcut of the keyword variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser parser = new OracleSQLPlusCommandParser();
            OracleSQLPlusCommandParseResult result = parser.Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
            // The lambda captures result, so the caller can continue parsing at NextCommandIndex.
            GetNextCommandStartIndex = () =>
            {
                return result.NextCommandIndex;
            };
            // Only the first option slot is used. Its Result text becomes the separator.
            return result.OptionResults[0].Result;
        }

        #endregion Methods
    }
}
