/*
 * Generic callback that receives one result of the given type.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal delegate void OracleSQLPlusProcessingResult<TResult>(TResult result);
}
