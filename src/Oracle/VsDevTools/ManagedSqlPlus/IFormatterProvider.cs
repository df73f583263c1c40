/*
 * Supplies the formatting service picked for a given command and its result container.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface IFormatterProvider
    {
        OracleSQLPlusIFormattingService GetFormatter(OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result);
    }
}
