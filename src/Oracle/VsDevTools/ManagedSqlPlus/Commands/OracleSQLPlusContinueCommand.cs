/*
 * A command holding an error-handling action that, when executed, passes its stored session and
 * action to OracleSQLPlusExitCommand.PerformAction and returns a result container built from the
 * executed command.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusContinueCommand : OracleSQLPlusISQLPlusCommand, IErrorHandlingCommand
    {
        #region CONTINUE skips remainder of line after errors.
        /// <summary>
        /// Defaults the action to NONE. The session-only constructor chains here, while the
        /// two-argument constructor sets both values itself.
        /// </summary>
        public OracleSQLPlusContinueCommand()
        {
            this.Action = OracleSQLPlusWheneverCommandAction.NONE;
        }
        public OracleSQLPlusContinueCommand(OracleSQLPlusSession sQLPLUSSession): this()
        {
            this.Session = sQLPLUSSession;
        }
        public OracleSQLPlusContinueCommand(OracleSQLPlusSession sQLPLUSSession, OracleSQLPlusWheneverCommandAction action)
        {
            this.Session = sQLPLUSSession;
            this.Action = action;
        }
        #region IErrorHandlingCommand
        public OracleSQLPlusWheneverCommandAction Action { get; set; }
        #endregion
        #region Instance methods
        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="iSQLCommand">The SQLPLUS command</param>
        /// <returns>The OracleSQLPlusResultContainer containing the result of the command execution</returns>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // Acts on the Session set at construction, not on the session passed to Execute, and
            // discards the returned message.
            this.Handle();
            return new OracleSQLPlusResultContainer(iSQLCommand);
        }

        public string Handle()
        {
            // Call Exit's Perform Action
            string message = OracleSQLPlusExitCommand.PerformAction(this.Session, this.Action);

            return message;
        }
        #endregion Instance methods
        #region ToString
        public override string ToString()
        {
            return "CONTINUE";
        }
        #endregion
        #endregion CONTINUE skips remainder of line after errors.
    }
}
