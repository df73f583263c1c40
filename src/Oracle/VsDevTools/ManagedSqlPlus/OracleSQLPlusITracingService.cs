/*
 * Tracing sink with four entry kinds; error and warning entries take an error code, and exception
 * entries take the exception.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal interface OracleSQLPlusITracingService
    {
        void LogErrorEntry(string source, string description, int errorCode);
        void LogExceptionEntry(string source, string description, System.Exception ex);
        void LogInformationEntry(string source, string description);
        void LogWarningEntry(string source, string description, int errorCode);
    }
}
