/*
 * Holds the DEFINE setting: whether substitution is on and which character marks a substitution
 * variable, "&" by default. It also keeps the doubled form of that character. SetValues takes a
 * Tuple of on/off and character, updates both forms and installs this object as the session's
 * SET_DEFINE. ToString and StoreString both render SubtitutionCharacter.
 */
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This command sets the subtitution variable indicator
    /// </summary>
    internal class OracleSQLPlusSetDefineCommand : OracleSystemVariableOnOffSpecialCharacter
    {
        #region Fields

        /// <summary>
        /// Static regex cache shared by all instances, filled lazily by KeywordRegex.
        /// </summary>
        private static string _KeywordRegex = null;

        #endregion Fields

        #region Constructors

        public OracleSQLPlusSetDefineCommand()
        {
            // The prefix is "&" and its doubled form "&&". Both start from the same character.
            this.DefaultCharacter = "&";
            this.SubtitutionCharacter = "&";
            this.DefineSubstitutionCharacter = "&&";
            this.On = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The doubled prefix is kept in step only by the constructor and SetValues. Assigning
        /// SubtitutionCharacter directly does not update it.
        /// </summary>
        public string DefineSubstitutionCharacter { get; set; }

        /// <summary>
        /// Name of the variable
        /// </summary>
        public override string Name
        {
            get { return "DEFINE"; }
        }

        public string SubtitutionCharacter { get; set; }

        /// <summary>
        /// Shortcut of define system variable
        /// </summary>
        internal static string Keyword
        {
            get { return "DEF[INE]"; }
        }

        /// <summary>
        /// Regex of shortcut of define
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    // The cache is filled on first read, or again after being emptied.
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
            // Item1 is the on/off state and Item2 the prefix character.
            Tuple<bool, string> values = (Tuple<bool, string>)result;
            this.On = values.Item1;
            this.SubtitutionCharacter = values.Item2;
            // For example, SET DEFINE ^ gives SubtitutionCharacter "^" and
            // DefineSubstitutionCharacter "^^".
            this.DefineSubstitutionCharacter = values.Item2 + values.Item2;

            sQLPLUSSession.SET_DEFINE = this;
        }

        public override string ToString()
        {
            // Shows SubtitutionCharacter rather than the base class's SpecialCharacter, which
            // SetValues here does not assign.
            return OracleSQLPlusHelper.GetSetCharCommandShowMessage("DEFINE".ToLowerInvariant(), On, this.SubtitutionCharacter);
        }
        /// <summary>
        /// Returns the shortcut of the define variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        internal override string StoreString
        {
            get
            {
                // For example, on with "&" gives set define "&", and off gives set define OFF.
                return string.Format(this.On ? "set {0} \"{1}\"" : "set {0} {1}", "DEFINE".ToLowerInvariant(), this.On ? this.SubtitutionCharacter : "OFF");
            }
        }

        #endregion Methods
    }
}
