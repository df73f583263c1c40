/*
 * Holds the ECHO on/off flag, off by default. SetValues takes the parsed bool and installs this
 * object as the session's SET_ECHO. SetValue changes only the flag and does not touch the session.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetEchoCommand : OracleSystemVariableOnOff
    {
        #region Fields

        /// <summary>
        /// Static regex cache shared by all instances, filled lazily by KeywordRegex.
        /// </summary>
        private static string _KeywordRegex = null;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Name of the ECHO system variable 
        /// </summary>
        public override string Name
        {
            get
            {
                return "ECHO";
            }
        }

        /// <summary>
        /// Shortcut of the Echo system variable.
        /// </summary>
        internal static string Keyword
        {
            get
            {
                // This keyword has no bracketed optional part, so the regex is built from the full
                // name.
                return "ECHO";
            }
        }

        /// <summary>
        /// Regex of shortcut of echo system variable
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

        #region Constructors

        public OracleSQLPlusSetEchoCommand()
        {
            // Echo starts off.
            this.IsOn = false;
        }

        #endregion Constructors

        #region Methods

        protected override void SetValues(
           OracleSQLPlusISQLCommand command, object result,
           OracleSQLPlusSession sQLPLUSSession)
        {
            // The parse result must be a boxed bool, or the cast throws.
            this.IsOn = (bool)result;

            // Installing this instance in the session makes the new flag apply to later commands.
            sQLPLUSSession.SET_ECHO = this;
        }
        
        /// <summary>
        /// returns shortcut of the system variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        internal void SetValue(bool echo)
        {
            // Sets the flag directly without a parse step and without changing the session's
            // SET_ECHO reference.
            IsOn = echo;
        }

        #endregion Methods
    }
}
