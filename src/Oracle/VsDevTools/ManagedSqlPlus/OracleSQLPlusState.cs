/*
 * Quote-tracking states: normal, inside single quotes, inside double quotes.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal enum OracleSQLPlusState
    {
        NORM,
        INQUOTE,
        INDOUBLEQUOTE
    }
}
