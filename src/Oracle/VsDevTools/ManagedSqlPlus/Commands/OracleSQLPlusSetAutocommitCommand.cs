namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// SET AUTOCOMMIT: OFF, or ON / IMMEDIATE (commit after each DML statement or PL/SQL block), or n (after every n)
    /// </summary>
    internal enum OracleSQLPlusSetAutocommitMode
    {
        OFF,
        ON,
        IMMEDIATE,
        STATEMENTS
    }

    /// <summary>
    /// SET AUTO[COMMIT] {ON | OFF | IMM[EDIATE] | n}; counts the DML statements and blocks run and commits when due
    /// </summary>
    internal class OracleSQLPlusSetAutocommitCommand : OracleSQLPlusISystemVariable
    {
        /// <summary>
        /// Creates the variable, OFF
        /// </summary>
        public OracleSQLPlusSetAutocommitCommand()
        {
            Mode = OracleSQLPlusSetAutocommitMode.OFF;
        }

        public override string Name => "AUTOCOMMIT";

        internal static string Keyword => "AUTO[COMMIT]";

        /// <summary>
        /// OFF, ON, IMMEDIATE or every n statements
        /// </summary>
        public OracleSQLPlusSetAutocommitMode Mode { get; set; }

        /// <summary>
        /// n of SET AUTOCOMMIT n
        /// </summary>
        public int Statements { get; set; }

        /// <summary>
        /// DML statements and blocks run since the last commit
        /// </summary>
        public int CommandCounter { get; set; }

        /// <summary>
        /// Commits when AUTOCOMMIT is due; returns the feedback of the commit, empty when none was made
        /// </summary>
        public string Commit(OracleSQLPlusSession session)
        {
            // ON and IMMEDIATE commit once one statement has been counted. With n = 3, counter
            // values 1 and 2 return empty and 3 commits.
            int every = Mode == OracleSQLPlusSetAutocommitMode.STATEMENTS ? Statements : 1;
            // CommandCounter is never reset in this method.
            if (Mode == OracleSQLPlusSetAutocommitMode.OFF || CommandCounter < every)
            {
                return string.Empty;
            }

            return session.CommitChanges();
        }

        protected override object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            OracleSQLPlusCommandParseResult parseResult = new OracleSQLPlusCommandParser().Parse(OracleSQLPlusHelper.GetSetCommandName(Name), iSQLCommand.ModifiedSQL);
            GetNextCommandStartIndex = () => parseResult.NextCommandIndex;
            string value = parseResult.OptionResults[0].Result.Trim();
            bool? onOff = OracleSQLPlusHelper.ValidateOnOffCOMMAND(value);
            if (onOff.HasValue)
            {
                return onOff.Value ? OracleSQLPlusSetAutocommitMode.ON : OracleSQLPlusSetAutocommitMode.OFF;
            }

            if (OracleSQLPlusHelper.IsMatch(OracleSQLPlusHelper.GenerateShortCutRegex("IMM[EDIATE]"), value))
            {
                return OracleSQLPlusSetAutocommitMode.IMMEDIATE;
            }

            // Zero is accepted and means OFF. Negative numbers and other text are a syntax error.
            if (!int.TryParse(value, out int statements) || statements < 0)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.AUTOCOMMIT_COMMAND_SYNTAX_ERROR);
            }

            return statements;
        }

        protected override void SetValues(OracleSQLPlusISQLCommand command, object result, OracleSQLPlusSession sQLPLUSSession)
        {
            if (result is int statements)
            {
                Statements = statements;
                // SET AUTOCOMMIT 0 turns autocommit off while still recording Statements as 0.
                Mode = statements == 0 ? OracleSQLPlusSetAutocommitMode.OFF : OracleSQLPlusSetAutocommitMode.STATEMENTS;
            }
            else
            {
                // Any result that is not an int is the mode chosen in Parse.
                Mode = (OracleSQLPlusSetAutocommitMode)result;
            }

            // Every SET AUTOCOMMIT restarts the count, so statements run before it never count
            // toward a commit under the new setting.
            CommandCounter = 0;
            sQLPLUSSession.SET_AUTOCOMMIT = this;
        }

        public override string ToString()
        {
            switch (Mode)
            {
                case OracleSQLPlusSetAutocommitMode.OFF:
                    return "autocommit OFF";
                case OracleSQLPlusSetAutocommitMode.STATEMENTS:
                    return string.Format(ZalraNia.Localization.LocalizedResources.AutocommitCountMessage, Statements);
                default:
                    // ON and IMMEDIATE both show as IMMEDIATE.
                    return "autocommit IMMEDIATE";
            }
        }

        /// <summary>
        /// The n mode writes the number and other modes write the enum name, e.g. "set autocommit
        /// 5" or "set autocommit ON".
        /// </summary>
        internal override string StoreString => string.Format("set autocommit {0}", Mode == OracleSQLPlusSetAutocommitMode.STATEMENTS ? Statements.ToString() : Mode.ToString());

        internal override string GetKeywordRegex()
        {
            return OracleSQLPlusHelper.GenerateShortCutRegex(Keyword);
        }
    }
}
