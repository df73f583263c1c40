/*
 * Implements SET ESCAPE on the shared on/off special-character base. The constructor starts with
 * an empty character and a backslash default. SetValues maps the parsed (on, character) pair onto
 * On and SpecialCharacter and stores this instance on the session as SET_ESCAPE. StoreString
 * writes the setting back as a set line.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    ///  This class contains the method and properties for the 
    ///  SET ESCAPE command
    /// </summary>
    internal class OracleSQLPlusSetEscapeCommand : OracleSystemVariableOnOffSpecialCharacter
    {
        private static string _KeywordRegex;


        /// <summary>
        /// Initializes a new instance of the OracleSQLPlusSetEscapeCommand class.
        /// </summary>
        public OracleSQLPlusSetEscapeCommand()
        {
            // SpecialCharacter starts empty; SetValues substitutes a backslash only when turning
            // ESCAPE on with no character.
            SpecialCharacter = string.Empty;
            DefaultCharacter = "\\";
        }

        /// <summary>
        /// Gets the name of the variable
        /// </summary>
        public override string Name
        {
            get { return  OracleSQLPlusConstants.ESCAPE ; }
        }
        /// <summary>
        /// Keyword to be used in Command Reference Page
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "ESC[APE]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetEscapeCommand.Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }
        protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
        {
            // Any other result type leaves On and SpecialCharacter unchanged, yet this instance is
            // still stored on the session.
            Tuple<bool, string> parsingResult = parseResult as Tuple<bool, string>;
            if (parsingResult != null)
            {
                string variabletovalidate = parsingResult.Item2;
                bool ESCAPEOn = parsingResult.Item1;

                if (ESCAPEOn)
                {
                    // On with an empty or null character falls back to a backslash, giving On true
                    // and SpecialCharacter \.
                    if (string.IsNullOrEmpty(variabletovalidate))
                    {
                        this.SpecialCharacter = "\\";
                        this.On = true;
                    }
                    else
                    {
                        this.SpecialCharacter = variabletovalidate;
                        this.On = true;
                    }
                }
                else if (!ESCAPEOn)
                {
                    this.SpecialCharacter = string.Empty;
                    this.On = false;
                }
            }
            sQLPLUSSession.SET_ESCAPE = this;
        }
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
        internal override string StoreString
        {
            // When on, the character is written in double quotes; when off, OFF replaces the
            // character.
            get { return string.Format( this.On ? "set {0} \"{1}\"" : "set {0} {1}", OracleSQLPlusConstants.ESCAPE.ToLowerInvariant(), this.On ? this.SpecialCharacter : OracleSQLPlusConstants.OFF.ToUpperInvariant()); }
        }
    }
}
