/*
 * Ends the session's connection and returns a result carrying the disconnected message.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus.Commands
{
    class OracleSQLPlusDisconnectCommand : OracleSQLPlusISQLPlusCommand
    {
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand,
           OracleSQLPlusSession sQLPLUSSession)
        {
            // Commits first, while the connection is still open.
            sQLPLUSSession.CommitChanges();
            sQLPLUSSession.CloseConnection();
            return new OracleSQLPlusResultContainer(OracleSQLPlusConstants.DISCONNECTED);
        }
    }
}
