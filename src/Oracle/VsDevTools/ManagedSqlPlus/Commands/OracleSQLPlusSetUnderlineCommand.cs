/*
 * Represents the SQL*Plus UNDERLINE setting as an on/off flag plus the character used for
 * underlining. A parsed SET command supplies both values through SetValues, which then makes this
 * instance the session's current underline setting. ToString renders it for SHOW and StoreString
 * renders it as a set command.
 */
using System;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Class defines the SQL*Plus underline setting
    /// </summary>
    internal class OracleSQLPlusSetUnderlineCommand : OracleSystemVariableOnOffSpecialCharacter
    {
        /// <summary>
        /// Cached pattern shared by every instance, built from Keyword the first time it is needed.
        /// </summary>
        private static string _KeywordRegex;

        #region Properties
        /// <summary>
        /// Underlining starts on, with a hyphen as both the current and the default character.
        /// </summary>
        public OracleSQLPlusSetUnderlineCommand()
        {
            On = true;
            SpecialCharacter = "-";
            DefaultCharacter = "-";
        }

        public override string Name
        {
            get
            {
                return "UNDERLINE";
            }
        }

        internal static string Keyword
        {
            get
            {
                return "UND[ERLINE]";
            }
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

            set
            {
                _KeywordRegex = value;
            }
        }
        #endregion

        /// <summary>
        /// Sets underline state in SQLPlus 
        /// </summary>
        protected override void SetValues(OracleSQLPlusISQLCommand command, object parseResult, OracleSQLPlusSession sQLPLUSSession)
        {
            // The parse step must yield a (flag, character) pair; a result of any other type makes
            // this cast throw.
            var tuple = (Tuple<bool, string>) parseResult;
            On = tuple.Item1;
            SpecialCharacter = tuple.Item2;
            // The session stores a reference to this object, so later changes to this instance are
            // visible through the session.
            sQLPLUSSession.SET_UNDERLINE = this;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// Message when user type 'SHOW UNDERLINE'
        /// </summary>
        public override string ToString()
        {
            return OracleSQLPlusHelper.GetSetCharCommandShowMessage("UNDERLINE".ToLowerInvariant(), On, SpecialCharacter);
        }

        internal override string StoreString
        {
            get
            {
                // When on, the character is written in quotes, e.g. set underline "-"; when off,
                // the output is set underline OFF and the character is dropped.
                return string.Format(On ? "set {0} \"{1}\"" : "set {0} {1}", "UNDERLINE".ToLowerInvariant(), On ? SpecialCharacter : "OFF");
            }
        }
    }

}
