/*
 * Implements SET HEADSEP on the shared on/off special-character base, starting on with | as both
 * current and default character. SetValues copies the parsed (on, character) pair onto On and
 * SpecialCharacter and stores this instance on the session as SET_HEADSEP. StoreString writes the
 * setting back as a set line.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    ///  This class contains the method and properties for the 
    ///  SET HEADSEP command
    /// </summary>
    internal class OracleSQLPlusSetHeadSepCommand : OracleSystemVariableOnOffSpecialCharacter
    {
        private static string _KeywordRegex;

        /// <summary>
        /// Initializes a new instance of the OracleSQLPlusSetHeadSepCommand class.
        /// </summary>
        public OracleSQLPlusSetHeadSepCommand()
        {
            this.On = true;
            SpecialCharacter = "|";
            DefaultCharacter = "|";
        }

        /// <summary>
        /// Gets the name of the variable
        /// </summary>
        public override string Name
        {
            get { return  OracleSQLPlusConstants.HEADSEP  ; }
        }

        internal static string Keyword
        {
            get
            {
                return "HEADS[EP]";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetHeadSepCommand.Keyword);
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
            // Hard cast with no fallback. The character is stored exactly as parsed, even when
            // empty, whereas SET ESCAPE substitutes a default in that case.
            Tuple<bool, string> parsingResult = (Tuple<bool, string>)parseResult;

            this.On = parsingResult.Item1;
            this.SpecialCharacter = parsingResult.Item2;


            sQLPLUSSession.SET_HEADSEP = this;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
        internal override string StoreString
        {

            // When on, the character is quoted, so | appears as "|"; when off, OFF is written
            // instead.
            get { return string.Format(On ? "set {0} \"{1}\"" : "set {0} {1}", Name.ToLowerInvariant(), On ? this.SpecialCharacter : OracleSQLPlusConstants.OFF.ToUpperInvariant()); }
        }
    }
}
