using ZalraNia.Contract;

namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// What a run covers: the whole script (or the selected part of it), or the statement at the cursor
    /// </summary>
    public enum ScriptExecutionMode
    {
        /// <summary>
        /// Runs everything, or only the selection when Selection is set.
        /// </summary>
        Script,
        /// <summary>
        /// Runs the one statement at the cursor given in Selection.
        /// </summary>
        Statement
    }

    /// <summary>
    /// Parameters of a script run (script/execute)
    /// </summary>
    public class ScriptExecutionRequestParams
    {
        /// <summary>
        /// URI of the script in the editor
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// Identifier of this run, sent back with every event of it
        /// </summary>
        public string ExecutionId { get; set; }

        /// <summary>
        /// Whole script or statement at the cursor
        /// </summary>
        public ScriptExecutionMode ExecutionMode { get; set; }

        /// <summary>
        /// Selected part of the script or the cursor position; null for the whole script
        /// </summary>
        public ScriptSelection Selection { get; set; }
    }

    /// <summary>
    /// Outcome of a script run, of its cancel, or of saving a query result
    /// </summary>
    public class ScriptExecutionResponse
    {
        public ScriptExecutionMessageType MessageType { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// script/execute: runs the script, the selection or the statement at the cursor; answers when the run has ended
    /// </summary>
    public class ScriptExecutionRequest
    {
        /// <summary>
        /// Uses the same parameters as script/cancel. Output arrives as script/message, script/data
        /// and script/batchedMessage events carrying the ExecutionId.
        /// </summary>
        public static readonly RequestStronglyTyped<ScriptExecutionRequestParams, ScriptExecutionResponse> Type =
            RequestStronglyTyped<ScriptExecutionRequestParams, ScriptExecutionResponse>.GetInstance("script/execute");
    }

    /// <summary>
    /// script/cancel: stops the run of a script (its owner URI), also while it waits for the user
    /// </summary>
    public class ScriptExecutionCancelRequest
    {
        /// <summary>
        /// Takes the same parameters as script/execute.
        /// </summary>
        public static readonly RequestStronglyTyped<ScriptExecutionRequestParams, ScriptExecutionResponse> Type =
            RequestStronglyTyped<ScriptExecutionRequestParams, ScriptExecutionResponse>.GetInstance("script/cancel");
    }
}
