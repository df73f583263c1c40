/*
 * Ends the session with a commit or a rollback. Execute reads COMMIT or ROLLBACK from the command
 * text and settles the final Action from that word and the session's autocommit and exitcommit
 * settings. Handle then calls the static Execute, which sets IsExitCommandSpecified before
 * PerformAction commits or rolls back and returns the session's message. The static Execute and
 * PerformAction take the session and action as arguments, so they run without an instance.
 */
using System;


namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    internal class OracleSQLPlusExitCommand : OracleSQLPlusISQLPlusCommand, IErrorHandlingCommand
    {
        #region Constructors

        /// <summary>
        /// Without arguments the action defaults to COMMIT.
        /// </summary>
        public OracleSQLPlusExitCommand()
        {
            //default one
            Action = OracleSQLPlusWheneverCommandAction.COMMIT;
        }

        public OracleSQLPlusExitCommand(OracleSQLPlusSession sQLPLUSSession, OracleSQLPlusWheneverCommandAction action)
        {
            //So that parameters can be reinitialized if required
            Session = sQLPLUSSession;
            Action = action;
        }

        #endregion Constructors

        #region Properties

        public OracleSQLPlusWheneverCommandAction Action { get; set; }

        #endregion Properties


        #region Interface Implementation
        
        /// <summary>
        /// Autocommit not OFF gives COMMIT, even for EXIT ROLLBACK. Plain EXIT with exitcommit on
        /// gives COMMIT, and plain EXIT with both off gives ROLLBACK. EXIT ROLLBACK with autocommit
        /// OFF stays ROLLBACK.
        /// </summary>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            Session = sQLPLUSSession;

            string excute =  Parse(iSQLCommand.ModifiedSQL);

            OracleSQLPlusWheneverCommandAction action = OracleSQLPlusWheneverCommandAction.COMMIT;

            // Parse returns an empty string when neither word appears, so TryParse fails and
            // isExplicitAction is false.
            bool isExplicitAction = Enum.TryParse<OracleSQLPlusWheneverCommandAction>(excute, true, out action);

            Action = action;

            if (sQLPLUSSession.SET_AUTOCOMMIT.Mode != OracleSQLPlusSetAutocommitMode.OFF || (!isExplicitAction && sQLPLUSSession.SET_EXITCOMMIT.IsOn))
            {
                //exitcommit or autocommit is ON, commit on exit.
                Action = OracleSQLPlusWheneverCommandAction.COMMIT;
            }
            else if (!isExplicitAction)
            {
                Action = OracleSQLPlusWheneverCommandAction.ROLLBACK;
            }
            return new OracleSQLPlusResultContainer(Handle());
        }      

        /// <summary>
        /// Acts on the Session and Action set by a constructor or by the instance Execute.
        /// </summary>
        public string Handle()
        {
            string message = string.Empty;
            return Execute(Session, Action);
        }

        public override string ToString()
        {
            return "EXIT";
        }
        #endregion Interface Implementation

        #region Helper Methods

        internal static string Execute(OracleSQLPlusSession session, OracleSQLPlusWheneverCommandAction action)
        {
            //set the flag
            session.IsExitCommandSpecified = true;
            return PerformAction(session, action);
        }

        internal static string PerformAction(OracleSQLPlusSession session, OracleSQLPlusWheneverCommandAction action)
        {
            string resultMessage = string.Empty;

            // Only COMMIT and ROLLBACK act; any other action returns an empty string without
            // touching the session.
            switch (action)
            {
                case OracleSQLPlusWheneverCommandAction.COMMIT:
                    //Continue with commit logic
                    resultMessage = session.CommitChanges();
                    break;

                case OracleSQLPlusWheneverCommandAction.ROLLBACK:
                    //Continue with rollback logic.
                    resultMessage = session.RollbackChanges();
                    break;
            }

            return resultMessage;
        }

        
        internal static string Parse(string commandText)
        {
            return GetActionAndIndex(commandText).Item1;
        }

        
        /// <summary>
        /// Finds the first case-insensitive occurrence of each word anywhere in the text. If both
        /// appear, ROLLBACK wins because it is checked last: 'EXIT COMMIT ROLLBACK' gives
        /// ('ROLLBACK', 12). Parse keeps only the word.
        /// </summary>
        private static Tuple<string, int> GetActionAndIndex(string commandText)
        {
            string text = string.Empty;
            int index = 0;
            int commitIndex = commandText.IndexOf("COMMIT", StringComparison.OrdinalIgnoreCase);
            int rollbackIndex = commandText.IndexOf("ROLLBACK", StringComparison.OrdinalIgnoreCase);
            bool isCommitAction = (commitIndex > -1);
            bool isRollbackAction = (rollbackIndex > -1);

            if (isCommitAction)
            {
                text = "COMMIT";
                index = commitIndex;
            }

            if (isRollbackAction)
            {
                text = "ROLLBACK";
                index = rollbackIndex;
            }

            return new Tuple<string, int>(text, index);
        }
        #endregion Helper Methods
    }
}
