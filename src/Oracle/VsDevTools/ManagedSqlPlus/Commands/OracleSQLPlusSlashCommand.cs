/*
 * Runs the session's SQL buffer again for the slash command. Execute first rejects text where the
 * slash is directly followed by a letter, raising an unknown-command error. ExecuteBufferedCommand
 * re-parses the buffered SQL into a fresh command, copies the statement type and start position
 * from the buffer, substitutes variables and runs the command through the executor chosen for it.
 * After a successful run the fresh command replaces the session buffer, and any executor result
 * becomes the payload.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    /// <summary>
    /// Implementation of Slash command.
    /// </summary>
    class OracleSQLPlusSlashCommand : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// The keatword regex
        /// </summary>
        private static string _KeywordRegex;

        /// <summary>
        /// The keatword
        /// </summary>
        internal static string Keyword => "/";

        /// <summary>
        /// Gets the keyword regex.
        /// </summary>
        /// <value>
        /// The keyword regex.
        /// </value>
        private static string KeywordRegex
        {
            get
            {
                if (string.IsNullOrEmpty(_KeywordRegex))
                {
                    _KeywordRegex = OracleSQLPlusHelper.GenerateShortCutRegex(OracleSQLPlusSlashCommand.Keyword);
                }

                return _KeywordRegex;
            }

            set => _KeywordRegex = value;
        }

        /// <summary>
        /// Executes specified commad.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand command, OracleSQLPlusSession session)
        {
            // Validate returns true for invalid input. For example, /abc yields true and raises an
            // unknown-command error, while / or "/ " yields false and the buffer runs.
            if (Validate(command.ModifiedSQL))
            {
                OracleSQLPlusHelper.RaiseUnkownOrUnSupportedCommandException(command.ModifiedSQL, unsupported: false);
            }

            return ExecuteBufferedCommand(session, command);
        }

        /// <summary>
        /// Validates the specified command text.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns></returns>
        private bool Validate(string commandText)
        {
            // Reads the character right after the leading slash; a letter there marks a different
            // command rather than a bare slash.
            return !commandText.Trim().Equals(@"/", StringComparison.OrdinalIgnoreCase) && Char.IsLetter(commandText[1]) ? true : false;
        }

        /// <summary>
        /// Executes the buffered command.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        internal static OracleSQLPlusIResultContainer ExecuteBufferedCommand(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command)
        {
            // The connection is checked before the buffer, so a missing connection is reported
            // even when the buffer is empty.
            OracleSQLPlusHelper.ValidateConnection(session);

            OracleSQLPlusResultContainer resultContainer = new OracleSQLPlusResultContainer(command);

            if (session.BufferedCommand == null)
            {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SLASH_COMMAND_NOTHING_IN_SQL_BUFFER_TO_RUN, null);
            }
            else
            {
                // Re-parsing the buffered text gives a fresh command object; only the first parsed
                // command is executed.
                OracleSQLPlusIScriptParser tempParser = new OracleSQLPlusScriptParser(session.BufferedCommand.ModifiedSQL, session, WorkingMode.ParseAndExecute, ScriptSourceType.Text);
                var lsCommands = tempParser.Parse(session.BufferedCommand.ModifiedSQL);
                var tempCommand = lsCommands[0];

                // The statement type and start position are carried over so the re-run is
                // classified and positioned like the original.
                tempCommand.StmtType = session.BufferedCommand.StmtType;
                tempCommand.StmtSubType = session.BufferedCommand.StmtSubType;
                tempCommand.AbsoluteStartLine = session.BufferedCommand.AbsoluteStartLine;
                tempCommand.AbsoluteStartColumn = session.BufferedCommand.AbsoluteStartColumn;

                var executor = OracleSQLPlusHelper.GetExecutor(tempCommand, session);

                if (executor != null)
                {
                    // Substitution is applied to the fresh copy on every run, so current variable
                    // values are used.
                    session.SubstituteVariables(tempCommand);

                    var executorResult = executor.Execute();
                    // The buffer is replaced only after Execute returns; if it throws, the
                    // previous buffer stays.
                    session.BufferedCommand = tempCommand;

                    // With a null result or no executor, the container is returned with no
                    // payload.
                    if (executorResult != null)
                    {
                        resultContainer.Payload = executorResult;
                        resultContainer.SetImplictResultSet(executorResult);
                    }
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Gets the keyword regex.
        /// </summary>
        /// <returns></returns>
        internal override string GetKeywordRegex()
        {
            return KeywordRegex;
        }
    }
}
