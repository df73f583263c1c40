/*
 * Why a blocked script thread resumed: none, a user cancel, or results returned by a UI operation.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal enum OracleSQLPlusScriptThreadUnblockReason
    {
        None,
        UserCancelledUIOperation,
        UIOperationReturnedResults
    }
}
