namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Implements the SET COLINV[ISIBLE] sqlplus system variable
    /// </summary>
    internal class OracleSQLPlusSetColInvisibleCommand : OracleSystemVariableOnOff
    {
        #region Fields

        private static string _KeywordRegex = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Implements SET COLINV[ISIBLE]. It is off by default.
        /// </summary>
        public OracleSQLPlusSetColInvisibleCommand()
        {
            this.IsOn = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Name of the variable
        /// </summary>
        public override string Name
        {
            get
            {
                return "COLINVISIBLE";
            }
        }

        /// <summary>
        /// Shortcut of colinvisible system variable
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "COLINV[ISIBLE]";
            }
        }

        /// <summary>
        /// Regex of shortcut of colinvisible
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                // The regex is built from Keyword on first read and cached. A null or empty value
                // assigned through the setter is rebuilt on the next read.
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
            // result must be a boxed bool. Unboxing null throws NullReferenceException, and any
            // other type throws InvalidCastException.
            this.IsOn = (bool)result;

            sQLPLUSSession.SET_COLINVISIBLE = this;
        }

        /// <summary>
        /// Returns the shortcut of the colinvisible variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        #endregion Methods
    }
}
