/*
 * Formatting service that renders a command's result container as a string within a session.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    interface OracleSQLPlusIFormattingService
    {
        string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result);
    }
}
