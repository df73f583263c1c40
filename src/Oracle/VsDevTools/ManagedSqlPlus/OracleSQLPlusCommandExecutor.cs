/*
 * Runs a non-SQL command by looking up its handler in OracleSQLPlusCommandParser.CommandStore by
 * statement subtype, attaching the parsed command to it and delegating execution with the session
 * given at construction.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSQLPlusCommandExecutor : OracleSQLPlusStatementExecutor
    {
        public OracleSQLPlusCommandExecutor(OracleSQLPlusISQLCommand cmd, OracleSQLPlusSession sqpSession)
        {
            command = cmd;
            m_sessionContext = sqpSession;
        }
        public override OracleSQLPlusIResultContainer Execute()
        {
            // This local shadows the protected command field: this.command is the parsed
            // statement, while the local is the handler. A null handler means no entry exists for
            // the subtype, and Execute returns null.
            var command = GetSQLPlusCommand(this.command);
            if (command != null)
                return command.Execute(this.command, m_sessionContext);
            return null;
        }

        /// <summary>
        /// CommandStore is reached through the type, so the same handler instance comes back for
        /// every command of a subtype. SetInternalCommand replaces whatever command that instance
        /// held before.
        /// </summary>
        internal static OracleSQLPlusISQLPlusCommand GetSQLPlusCommand(OracleSQLPlusISQLCommand command)
        {
            OracleSQLPlusISQLPlusCommand sQLPlusCommand = null;
            if (OracleSQLPlusCommandParser.CommandStore.ContainsKey(command.StmtSubType))
                sQLPlusCommand = OracleSQLPlusCommandParser.CommandStore[command.StmtSubType];
            if (sQLPlusCommand != null)
                sQLPlusCommand.SetInternalCommand(command);
            return sQLPlusCommand;
        }

        private OracleSQLPlusSession m_sessionContext;
    }
}
