using ZalraNia.ManagedSqlPlus;
using System;
using System.Data.Common;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// this class contains the method and properties for the SET FLAGGER command 
    /// </summary>
    internal class OracleSQLPlusSetFlaggerCommand : OracleSQLPlusISystemVariable
    {
        private static string _KeywordRegex;
        /// <summary>
        /// Initializes a new instance of the OracleSQLPlusSetFlaggerCommand class
        /// </summary>
        public OracleSQLPlusSetFlaggerCommand()
        {
            // FLAGGER starts in OFF mode.
            FIPSMode = OracleSQLPlusFlaggerMode.OFF;
        }

        #region Public property FIPSMode

        /// <summary>
        /// Gets or sets the FIPS Mode
        /// </summary>
        public OracleSQLPlusFlaggerMode FIPSMode
        {
            get;
            set;
        }
        #endregion

        #region Public properties Name
        /// <summary>
        /// Gets the Command name 
        /// </summary>
        public override string Name
        {
            get { return "FLAGGER"; }
        }
        #endregion

        /// <summary>
        /// Keyword to be used in ReferencePageKeyword
        /// </summary>
        internal static string Keyword
        {
            get
            {
                return "FLAGGER";
            }
        }
        private static string KeywordRegex
        {
            get
            {
                if (String.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSetFlaggerCommand.Keyword);
                }
                return _KeywordRegex;
            }
            set
            {
                _KeywordRegex = value;
            }
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            // The result must be a boxed OracleSQLPlusFlaggerMode; any other type throws
            // InvalidCastException.
            this.FIPSMode = (OracleSQLPlusFlaggerMode)result;
            sQLPLUSSession.SET_FLAGGER = this;
        }

        /// <summary>
        /// Performs post set logic in setting a system variable for flagger
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sQLPLUSSession"></param>
        protected override void PostSet(OracleSQLPlusISQLCommand command, OracleSQLPlusSession sQLPLUSSession)
        {
            // Base post-set logic runs first. Then the mode is pushed to the server so the open
            // session matches the stored value.
            base.PostSet(command, sQLPLUSSession);
            ExecuteSetSession(sQLPLUSSession);
        }
        /// <summary>
        /// Executes the Alter session command
        /// </summary>
        /// <param name="sqlsession">SQLPLUSSession object</param>
        internal void ExecuteSetSession(OracleSQLPlusSession sqlsession)
        {
            // The statement is sent only when a connection exists and is neither Closed nor
            // Broken. Otherwise the mode is kept locally only. Errors from ExecuteNonQuery reach
            // the caller.
            if (sqlsession.UilConn != null && sqlsession.UilConn.State != System.Data.ConnectionState.Closed && sqlsession.UilConn.State != System.Data.ConnectionState.Broken)
            {
                DbCommand dbCommand3 = sqlsession.UilConn.CreateCommand(sqlsession);
                // The enum name goes straight into the statement, e.g. OFF gives ALTER SESSION SET
                // FLAGGER = OFF.
                dbCommand3.CommandText = string.Format("ALTER SESSION SET FLAGGER = {0}", FIPSMode.ToString());
                dbCommand3.ExecuteNonQuery();
            }
        }
        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParser optionparser = new OracleSQLPlusCommandParser();
            // The first option is then matched against the enum ignoring case. Text that names no
            // member makes Enum.Parse throw ArgumentException.
            OracleSQLPlusCommandParseResult parseResult = optionparser.Parse(OracleSQLPlusHelper.GetSetCommandName(this.Name), iSQLCommand.ModifiedSQL);
            //Mode can be off,entry,intermediate and full
            OracleSQLPlusFlaggerMode FIPSMode = (OracleSQLPlusFlaggerMode)Enum.Parse(typeof(OracleSQLPlusFlaggerMode), parseResult.OptionResults[0].Result, true);
            this.GetNextCommandStartIndex = (() => parseResult.NextCommandIndex);
            return FIPSMode;
        }

        public override string ToString()
        {
            // The name is a literal here rather than Name, so both must change together.
            return string.Format("{0} {1}", "FLAGGER".ToLowerInvariant(), FIPSMode.ToString());
        }

        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }

        /// <summary>
        /// True because PostSet mirrors this variable onto the server with ALTER SESSION.
        /// </summary>
        internal override bool SupportsAlterSession
        {
            get { return true; }
        }
    }
}
