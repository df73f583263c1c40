using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;

namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// A text message of a script run: output of a statement or command, an error, or a statement for the history
    /// </summary>
    public class ScriptExecutionMessageEventParams : IQueryOutputItem
    {
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }

        /// <summary>
        /// Statement the message belongs to. Query sets it to its own QueryId.
        /// </summary>
        public string QueryId { get; set; }

        /// <summary>
        /// Query gives every message a new GUID.
        /// </summary>
        public string MessageId { get; set; }

        public string SqlQuery { get; set; }

        public QueryType QueryType { get; set; }

        /// <summary>
        /// Query sets Error for failed, cancelled and invalid statements, and for PL/SQL that
        /// raised a warning.
        /// </summary>
        public ScriptExecutionMessageType MessageType { get; set; }

        public string Message { get; set; }

        public OutputTarget OutputTarget { get; set; }

        /// <summary>
        /// The message is the echo of a statement (SET ECHO ON)
        /// </summary>
        public bool Statement { get; set; }

        /// <summary>
        /// The message only records the statement in the editor's query history
        /// </summary>
        public bool LogInHistory { get; set; }

        /// <summary>
        /// Method name of the event this item is sent as (script/message or script/data)
        /// </summary>
        public string RequestMessageType { get; set; }
    }

    /// <summary>
    /// script/message event
    /// </summary>
    public class ScriptExecutionMessageEvent
    {
        public static readonly EventStronglyTyped<ScriptExecutionMessageEventParams> Event =
            EventStronglyTyped<ScriptExecutionMessageEventParams>.GetInstance("script/message");
    }
}
