/*
 * Query output item that adds read-write properties for the SQL text, the query, message and
 * execution identifiers, the message type, the output target, a history-logging flag and the owner
 * URI.
 */
using ZalraNia.Services.ScriptExecutionService.Contracts;
using Oracle.Tools.Shared.Stackparser;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    public interface IQueryOutputItem : IOutputItem
    {
        bool LogInHistory { get; set; }
        ScriptExecutionMessageType MessageType { get; set; }
        OutputTarget OutputTarget { get; set; }
        string QueryId { get; set; }
        QueryType QueryType { get; set; }
        string SqlQuery { get; set; }
        bool Statement { get; set; }
        string Message { get; set; }
        string MessageId { get; set; }
        string ExecutionId { get; set; }
        string OwnerUri { get; set; }
    }
}
