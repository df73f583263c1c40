/*
 * Statement result categories; they have no explicit values, so they number from 0 in declaration
 * order.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    public enum OracleSQLPlusStmtResultType
    {
        G_R_QUERY,
        G_R_DML,
        G_R_THREE_WORD,
        G_R_ONE_WORD,
        G_R_PERMISSION,
        G_R_NONE,
        G_R_UNKNOWN,
        G_R_SCRIPTEDQUERY,
    }
}
