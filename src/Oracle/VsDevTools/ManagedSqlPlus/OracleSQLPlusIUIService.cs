/*
 * UI service raising an Operation event; UIOperation takes arguments and a synchronous flag,
 * returns a result, and can be cancelled.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface OracleSQLPlusIUIService<TResult, TArgs>
    {
        event OracleSQLPlusUIOperation<TResult, TArgs> Operation;
        void CancelOperation();
        TResult UIOperation(TArgs args, bool synchronous);
        OracleSQLPlusOperationNames Name { get; set; }

    }
}
