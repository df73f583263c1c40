/*
 * Contract of the script/batchedMessage event: one IOutputItem whose MessageList carries the
 * output items of a single command, tagged with the owner URI, execution id and message id of the
 * run.
 */
using System.Collections.Generic;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;

namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// The messages and data results of one command, sent together
    /// </summary>
    public class ScriptExecutionBatchedMessageEventParams : IOutputItem
    {
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }

        public string MessageId { get; set; }

        /// <summary>
        /// Any IOutputItem may go in the list, for example ScriptExecutionDataEventParams; the
        /// items keep the list's order.
        /// </summary>
        public List<IOutputItem> MessageList { get; set; }

        public string RequestMessageType { get; set; }
    }

    /// <summary>
    /// script/batchedMessage event
    /// </summary>
    public class ScriptExecutionBatchedMessageEvent
    {
        public static readonly EventStronglyTyped<ScriptExecutionBatchedMessageEventParams> Event =
            EventStronglyTyped<ScriptExecutionBatchedMessageEventParams>.GetInstance("script/batchedMessage");
    }
}
