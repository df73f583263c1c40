/*
 * Holds the BLOCKTERMINATOR setting: whether it is on and which character it uses, with ON and "."
 * as defaults. SetValues receives the parse result as a Tuple of on/off and character and installs
 * this object as the session's SET_BLOCKTERMINATOR. StoreString renders the current state back as
 * a SET command line.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusSetBlockTerminatorCommand : OracleSystemVariableOnOffSpecialCharacter
    {
        #region Fields

        /// <summary>
        /// Static regex cache shared by all instances, filled lazily by KeywordRegex.
        /// </summary>
        private static string _KeywordRegex = null;

        #endregion Fields

        #region Constructors

        public OracleSQLPlusSetBlockTerminatorCommand()
        {
            // Starts on, with "." as both the current and the default character.
            this.On = true;
            this.SpecialCharacter = ".";
            this.DefaultCharacter = ".";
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
                return "BLOCKTERMINATOR";
            }
        }

        /// <summary>
        /// Shortcut of blockterminator system variable
        /// </summary>
        internal static string Keyword
        {
            get
            {
                // The bracketed part may be omitted. GenerateShortCutRegex turns this notation
                // into the matching regex.
                return "BLO[CKTERMINATOR]";
            }
        }

        /// <summary>
        /// Regex of shortcut of blockterminator
        /// </summary>
        private static string KeywordRegex
        {
            get
            {
                // The regex is regenerated whenever the cache is null or empty.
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
            OracleSQLPlusISQLCommand command, object parseResult,
            OracleSQLPlusSession sQLPLUSSession)
        {
            // Item1 is the on/off state and Item2 the character. Both are copied without further
            // checks.
            Tuple<bool, string> results = (Tuple<bool, string>)parseResult;
            this.On = results.Item1;
            this.SpecialCharacter = results.Item2;

            // Replacing the session's SET_BLOCKTERMINATOR is what makes the new value take effect.
            sQLPLUSSession.SET_BLOCKTERMINATOR = this;
        }

        /// <summary>
        /// Returns the shortcut of the blockterminator variable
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
                // When on, the character is quoted, for example set blockterminator "."; when off,
                // the line is set blockterminator OFF and the character is not written.
                return string.Format(this.On ? "set {0} \"{1}\"" : "set {0} {1}", "blockterminator".ToLowerInvariant(), this.On ? this.SpecialCharacter : "OFF");
            }
        }

        #endregion Methods
    }
}
