/*
 * Represents the SQL*Plus WRAP setting as an on/off flag that starts on. SetValues applies the
 * boolean from a parsed SET command and makes this instance the session's current wrap setting.
 * ToString builds the SHOW message from constant format strings, while StoreString writes a
 * literal set command.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Class defines the SQLPLUS wrap setting 
    /// </summary>
    internal class OracleSQLPlusSetWrapCommand : OracleSystemVariableOnOff
    {
        /// <summary>
        /// Shared lazily built pattern generated from Keyword.
        /// </summary>
        private static string _KeywordRegex;

        #region Properties
        public OracleSQLPlusSetWrapCommand()
        {
            IsOn = true;
        }
        public override string Name
        {
            get
            {
                return "WRAP";
            }
        }

        internal static string Keyword
        {
            get
            {
                return "WRA[P]";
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

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // A non-bool parse result makes this cast throw.
            IsOn = (bool)result;
            sQLPLUSSession.SET_WRAP = this;
        }

        public override string ToString()
        {
            string value = String.Empty;
            // Each branch formats its own constant with the lowercased name, wrap.
            if (IsOn == true)
            {
                value = string.Format(OracleSQLPlusConstants.SET_WRAP_ON, Name.ToLowerInvariant());
            }
            else
            {
                value = string.Format(OracleSQLPlusConstants.SET_WRAP_OFF, Name.ToLowerInvariant());
            }
            return value;
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        internal override string StoreString
        {
            get
            {
                // Writes the state as a keyword, e.g. set wrap ON or set wrap OFF.
                return string.Format("set {0} {1}", "WRAP".ToLowerInvariant(), IsOn ? "ON" : "OFF");
            }
        }
    }
}
