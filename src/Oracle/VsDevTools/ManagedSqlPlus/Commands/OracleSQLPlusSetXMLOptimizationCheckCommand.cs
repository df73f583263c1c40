/*
 * Represents the SQL*Plus XMLOPTIMIZATIONCHECK flag and also pushes it to the database. SetValues
 * records the boolean and makes this instance the session's current setting. PostSet then runs the
 * base post-processing, followed by ExecuteSetSession, which sends an ALTER SESSION statement over
 * the session's connection. ExecuteSetSession reads IsOn, so it has to run after SetValues has
 * applied the new value.
 */
using System;
using System.Data.Common;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Class defines the SQLPlus xml optimization check
    /// </summary>
    internal class OracleSQLPlusSetXMLOptimizationCheckCommand : OracleSystemVariableOnOff
    {
        private static string _KeywordRegex;

        #region Properties
        public override string Name
        {
            get
            {
                return "XMLOPTIMIZATIONCHECK";
            }
        }

        internal static string Keyword
        {
            get
            {
                return "XMLOPT[IMIZATIONCHECK]";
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
            IsOn = (bool)result;
            sQLPLUSSession.SET_XMLOPTIMIZATIONCHECK = this;

        }
        protected override void PostSet(OracleSQLPlusISQLCommand command, OracleSQLPlusSession sQLPLUSSession)
        {
            base.PostSet(command, sQLPLUSSession);
            ExecuteSetSession(sQLPLUSSession);

        }


        internal void ExecuteSetSession(OracleSQLPlusSession sqlsession)
        {
            // Nothing is sent when there is no connection or when it is Closed or Broken; in that
            // case the flag is only stored on the session.
            if (sqlsession.UilConn != null && sqlsession.UilConn.State != System.Data.ConnectionState.Closed && sqlsession.UilConn.State != System.Data.ConnectionState.Broken)
            {
                var cmd = sqlsession.UilConn.CreateCommand(sqlsession);
                // The two statements differ only in the level value: 0x1 when on and 0x0 when off.
                cmd.CommandText = IsOn ? "ALTER SESSION SET events ='19021 trace name context forever, level 0x1'"
                      : "ALTER SESSION SET events ='19021 trace name context forever, level 0x0'";
                // Database errors are not caught here, so they reach the caller of PostSet.
                cmd.ExecuteNonQuery();
            }
        }
        public override string ToString()
        {
            // SHOW output, e.g. xmloptimizationcheck ON.
            return string.Format("{0} {1}", "XMLOPTIMIZATIONCHECK".ToLowerInvariant(), IsOn ? "ON" : "OFF");
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
    }
}
