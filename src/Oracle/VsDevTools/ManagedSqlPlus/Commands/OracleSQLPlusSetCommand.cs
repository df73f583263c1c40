using Oracle.Tools.Shared.Stackparser;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Dispatches a SET statement that may name several variables, running each one through its own
    /// variable command in turn.
    /// </summary>
    internal class OracleSQLPlusSetCommand : OracleSQLPlusISQLPlusCommand
    {
        #region Methods

        /// <summary>
        /// Execute
        /// Interprets the given command and executes
        /// </summary>
        /// <param name="command">Command to be executed</param>
        /// <param name="session">Implements IOracleSQLPlusSession that defines current working environment</param>
        /// <returns>OracleResultContainer containing messages or errors or results</returns>
        public override OracleSQLPlusIResultContainer Execute(
            OracleSQLPlusISQLCommand command,
            OracleSQLPlusSession session)
        {
            // Run through each token to find the system variable that is being SET and call the corresponding SET Command Execute
            int startIndex = 0;
            var matchers = new MatcherSetComposite();
            var tokens = LexerToken.parse(command.ModifiedSQL);
            // The whole text is checked once against the SET ECHO {text} form before any variable
            // is processed.
            matchers.Unsupported(tokens, "SET ECHO  {text}");
            // Each pass handles one variable. startIndex moves only when the variable command
            // supplies a next index, and that index is read against the rewritten ModifiedSQL.
            while (startIndex < command.ModifiedSQL.Length)
            {
                string scriptToken = command.ModifiedSQL.Substring(startIndex);
                if (!scriptToken.StartsWith("SET", System.StringComparison.OrdinalIgnoreCase))
                {
                    // Text after the first variable has no SET prefix, so one is added; for
                    // example "DEFINE OFF" becomes "SET DEFINE OFF".
                    scriptToken = "SET" + OracleSQLPlusConstants.SPACE + scriptToken;
                }

                string setVariable = OracleSQLPlusScriptParser.ParseSetCommandToken(scriptToken);
                if (string.IsNullOrEmpty(setVariable))
                {
                    // SET followed by no variable name is an error.
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_COMMAND_ARGUMENT_MISSING, null);
                }

                // First get the appropriate command subtype and resubmit the request
                OracleSQLPlusStmtSubType? stmtSubType = OracleSQLPlusScriptParser.GetSetCommandSubType(setVariable);

                if (stmtSubType != null && stmtSubType.HasValue)
                {
                    // resubmit the command to its appropriate command execution
                    command.ModifiedSQL = scriptToken;
                    command.StmtSubType = (OracleSQLPlusStmtSubType)stmtSubType;

                    // based on the type of the command call it's execute
                    OracleSQLPlusISQLPlusCommand sqlPlusCommand =
                        OracleSQLPlusCommandExecutor.GetSQLPlusCommand(command);

                    if (command.CanExecute)
                    {
                        OracleSQLPlusIResultContainer resultContainer = sqlPlusCommand.Execute(command, session);
                        if (sqlPlusCommand.GetNextCommandStartIndex != null)
                        {
                            startIndex = sqlPlusCommand.GetNextCommandStartIndex.Invoke();
                        }

                        // log into output window
                        session.WriteToOutputWindow(command, resultContainer.ToString(), false, false, false);
                    }
                    else
                    {
                        // If a variable command cannot execute, the whole SET returns null and any
                        // remaining variables are skipped.
                        return null;
                    }
                }
                // unknown set command
                else
                {
                    throw OracleSQLPlusExceptionFactory.GetException(
                        OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION,
                        setVariable);
                }
            }

            // Each variable's output has already been written, so only an empty container is
            // returned here.
            return new OracleSQLPlusResultContainer(command);
        }

        #endregion Methods
    }
}
