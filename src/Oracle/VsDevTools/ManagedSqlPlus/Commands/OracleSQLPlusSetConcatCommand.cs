/*
 * Holds the CONCAT setting: whether it is on and which character ends a substitution variable
 * name, "." by default. SetValues takes a Tuple of on/off and character and installs this object
 * as the session's SET_CONCAT. The two GetSubtitution methods expose the terminator as plain text
 * or as a named regex group, and both return an empty string when the setting is off.
 */
using System;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// This command sets the subtitution variable terminator
    /// </summary>
    internal class OracleSQLPlusSetConcatCommand : OracleSystemVariableOnOffSpecialCharacter
    {
        #region Fields
        /// <summary>
        /// Static regex cache shared by all instances, filled lazily by KeywordRegex.
        /// </summary>
        private static string _KeywordRegex = null;
        #endregion Fields
        #region Properties

        /// <summary>
        /// Name of the variable
        /// </summary>
        public override string Name
        {
            // The name is mixed case, unlike the other variables. StoreString lower-cases it, so
            // the stored line still reads set concat.
            get { return "Concat"; }
        }

        #endregion Properties

        #region Constructors

        public OracleSQLPlusSetConcatCommand()
        {
            // Starts on, with "." as both the current and the default character.
            this.On = true;
            this.DefaultCharacter = ".";
            this.SpecialCharacter = ".";
        }

        #endregion Constructors

        #region Methods

        protected override void SetValues(
             OracleSQLPlusISQLCommand command, object result,
             OracleSQLPlusSession sQLPLUSSession)
        {
            // Item1 is the on/off state and Item2 the terminator character.
            this.On = ((Tuple<bool, string>)result).Item1;
            this.SpecialCharacter = ((Tuple<bool, string>)result).Item2;

            sQLPLUSSession.SET_CONCAT = this;
        }

        /// <summary>
        /// Returns the shortcut of the CONCAT variable
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// Returns an empty string when off, so callers get no terminator rather than a stale
        /// character.
        /// </summary>
        internal string GetSubtitutionVariableTerminator()
        {
            return this.On ? this.SpecialCharacter : string.Empty;
        }

        internal string GetSubtitutionVariableTerminatorExpression()
        {
            // Regex.Escape makes "." match a literal dot instead of any character. For example,
            // "." gives (?<terminator>(\.)). When off, the method returns an empty string instead
            // of a pattern.
            string expression = @"(?<terminator>({0}))";
            return this.On ? string.Format(expression, Regex.Escape(this.SpecialCharacter)) : string.Empty;
        }

        internal override string StoreString
        {
            get
            {
                // For example, on with "." gives set concat ".", and off gives set concat OFF.
                return string.Format(this.On ? "set {0} \"{1}\"" : "set {0} {1}", this.Name.ToLowerInvariant(), this.On ? this.SpecialCharacter : "OFF");
            }
        }

        #endregion Methods

        #region Static Properties
        /// <summary>
        /// Shortcut of concat system variable
        /// </summary>
        internal static string Keyword
        {
            get { return "CON[CAT]"; }
        }

        /// <summary>
        /// Regex of shortcut of concat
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
        #endregion Static Properties
    }
}
