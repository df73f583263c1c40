/*
 * Base for statement executors: subclasses set command, and Execute returns its result container.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal abstract class OracleSQLPlusStatementExecutor
    {
        protected OracleSQLPlusISQLCommand command;
        public abstract OracleSQLPlusIResultContainer Execute();
    }
}
