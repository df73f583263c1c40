/*
 * Connects a SQL*Plus-style script session to the host's message channel. InitializeSQLPlusSession
 * creates the session, stores it in the session field and registers UI handlers. Through these
 * handlers the session hands back output, substitution prompts, user input and reconnect prompts.
 * The handlers turn each payload into host event parameters stamped with the OwnerUri and
 * ExecutionId of ExecutionRequestParams. Output is either buffered on its command and sent later
 * as one batch, or sent at once, and each send is followed by a call to a QueryResultsManager
 * unlock function. Cancellation flows through the Cancel event, which is wired to the session, so
 * InitializeSQLPlusSession must run before any member that uses session or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using VelbeTor;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Services.DataExplorer;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.ScriptExecutionService;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Services.Workspace.Contracts;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus;

namespace ZalraNia.ManagedSqlPlus
{
    using Oracle.VsDevTools.ManagedSqlPlus;
    partial class OracleSQLPlusIntegrator
    {
        /// <summary>
        /// Set in InitializeSQLPlusSession to report the session's IsCompleted, or false when that
        /// session is null.
        /// </summary>
        private Func<bool> ExecutionFinished;

        /// <summary>
        /// Raised by CancelScriptRun; its subscriber is added in InitializeSQLPlusSession, which
        /// therefore has to run first.
        /// </summary>
        private event EventHandler<EventArgs> Cancel;

        /// <summary>
        /// Gets or sets the reference to communication manager instance
        /// </summary>
        public ICommunicationManager HostingProviderService { get => hostingProviderService; set => hostingProviderService = value; }
        private ICommunicationManager hostingProviderService;

        /// <summary>
        /// Supplies OwnerUri and ExecutionId for every message and diagnostic sent; Update replaces
        /// it between executions.
        /// </summary>
        public ScriptExecutionRequestParams ExecutionRequestParams { get; set; }

        public OracleSQLPlusIntegrator(ICommunicationManager hostingProviderService, ScriptExecutionRequestParams executionRequestParams)
        {
            this.HostingProviderService = hostingProviderService;
            this.ExecutionRequestParams = executionRequestParams;
        }

        /// <summary>
        /// Set by InitializeSQLPlusSession; most members below dereference it with no null check,
        /// FetchParsedQueries and ExecuteScript being the exceptions.
        /// </summary>
        public OracleSQLPlusSession session;

        #region Session

        public void InitializeSQLPlusSession(DbConnection conn, DbProvider provider, string tnsAdmin, string walletLocation, Queries queriesDataManager, string sqlPlusStartPath, string ownerScriptPath, bool enableNoLogMode, string customMessage, SqlPlusConnectEventHandler connectHandler = null, SqlPlusDisconnectEventHandler disconnectHandler = null)
        {
            OracleSQLPlusSession session = new OracleSQLPlusSession(conn, provider, tnsAdmin, walletLocation, queriesDataManager, this, enableNoLogMode, customMessage, ExecutionRequestParams, connectHandler, disconnectHandler);
            this.session = session;
            session.OwnerUri = ownerScriptPath;

            // A non-empty SQLPLUS_STARTPATH in server config overrides the caller's start path,
            // and the chosen path also becomes the session's base directory.
            session.SQLPLUSSTARTPATH = string.IsNullOrEmpty(ServerConfig.Instance.General.SQLPLUS_STARTPATH) ? sqlPlusStartPath : ServerConfig.Instance.General.SQLPLUS_STARTPATH;
            session.SetBaseDirectory(session.SQLPLUSSTARTPATH);
            session.SetSessionEnviornment(ServerConfig.Instance);

            Logger.Log(OracleSQLPlusConstants.CONNECTED, "InitializeSQLPlusSession");

            // The lambda captures the local session, so it keeps reporting on this session even if
            // the field is later replaced by another initialization.
            ExecutionFinished = () =>
            {
                bool complete = false;

                if (session != null)
                {
                    complete = session.IsCompleted;
                }

                return complete;
            };

            // Set up cancellation event.
            Cancel += session.CancelExecutionHandler;

            session.ScriptExecutionFinished += new EventHandler(OnScriptExecutionFinished);
            // Register Sqlplus operation handlers
            session.UIService.RegisterHandler<bool, QueryOutput>(OracleSQLPlusOperationNames.DisplayInVSOputWindow,
                DisplayInVsOuputWindow);
            session.UIService.RegisterHandler<bool, OracleSQLPlusISQLCommand>(OracleSQLPlusOperationNames.DisplayBatchedOutputMessage,
                DisplayBatchedOutputMessage);
            session.UIService.RegisterHandler<object, OracleSQLPlusSubstitutionUserInputEventArg>(OracleSQLPlusOperationNames.PopulateSubstitutionVariable,
                PromptForSubstitutionVariable);
            session.UIService.RegisterHandler<string, OracleSQLPlusVariableUserInputEventArg>(OracleSQLPlusOperationNames.PromptForUserInput,
                GetUserInput);
            // Password requests go to the same GetUserInput handler as ordinary input prompts.
            session.UIService.RegisterHandler<string, OracleSQLPlusVariableUserInputEventArg>(OracleSQLPlusOperationNames.GetPassword,
                GetUserInput);
            session.UIService.RegisterHandler<string, OracleSQLPlusVariableUserInputEventArg>(OracleSQLPlusOperationNames.PromptForReconnect,
                PromptToConfirmReconnect);
        }

        /// <summary>
        /// Flushes the command's buffered output as one batch, then reports true to the session's
        /// result processor when one is supplied.
        /// </summary>
        private void DisplayBatchedOutputMessage(object sender, OracleSQLPlusUIOperationArgs<bool, OracleSQLPlusISQLCommand> args)
        {
            OracleSQLPlusISQLCommand outputMessageCommand = args.PayLoad;

            BatchSend(outputMessageCommand);

            args.ResultProcessor?.Invoke(true);
        }

        private void BatchSend(OracleSQLPlusISQLCommand command)
        {

            // Builds one batched event with a fresh MessageId, keeping the original order of
            // items. Each query output item is rebuilt as a message event tagged as a script
            // execution message, and any other item passes through tagged as a data event.
            ScriptExecutionBatchedMessageEventParams eventParams = new ScriptExecutionBatchedMessageEventParams();

            eventParams.OwnerUri = ExecutionRequestParams.OwnerUri;
            eventParams.ExecutionId = ExecutionRequestParams.ExecutionId;
            eventParams.MessageList = new List<IOutputItem>();
            eventParams.MessageId = Guid.NewGuid().ToString();

            foreach (var messageItem in command.OutputMessages)
            {
                if (messageItem is IQueryOutputItem)
                {
                    IQueryOutputItem queryScriptResultItem = messageItem as IQueryOutputItem;
                    // Items marked for history carry their own SQL, and others show the command's
                    // DisplaySQL. Describe statements are typed Desc and all others Query.
                    IOutputItem scriptResultItem = new ScriptExecutionMessageEventParams
                    {
                        OwnerUri = ExecutionRequestParams.OwnerUri,
                        ExecutionId = ExecutionRequestParams.ExecutionId,
                        QueryId = queryScriptResultItem.QueryId,
                        Message = queryScriptResultItem.Message,
                        SqlQuery = command != null ? queryScriptResultItem.LogInHistory ? queryScriptResultItem.SqlQuery : command.DisplaySQL : "",
                        QueryType = command != null ? (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_DESCRIBE ? QueryType.Desc : QueryType.Query) : QueryType.Query,
                        MessageType = command.Type,
                        OutputTarget = queryScriptResultItem.OutputTarget,
                        Statement = queryScriptResultItem.Statement,
                        MessageId = queryScriptResultItem.MessageId,
                        LogInHistory = queryScriptResultItem.LogInHistory
                    };
                    (scriptResultItem as ScriptExecutionMessageEventParams).RequestMessageType = ScriptExecutionMessageEvent.Event.EventedMethodName;
                    eventParams.MessageList.Add(scriptResultItem);
                }
                else
                {
                    messageItem.RequestMessageType = ScriptExecutionDataEvent.Event.EventedMethodName;
                    eventParams.MessageList.Add(messageItem);
                }
            }
            // Clearing before the send keeps these messages out of any later BatchSend on the same
            // command.
            command.ClearOutputMessages();
            // The unlock function is obtained before the event goes out and invoked only after the
            // send has completed; Wait() keeps this handler synchronous with the channel.
            Func<bool> unlock = this.session.QueryResultsManager.PrepareSyncMessage(eventParams);
            HostingProviderService.SendEventToChannelAsync(ScriptExecutionBatchedMessageEvent.Event, eventParams).Wait();
            bool r = unlock();
            Logger.Log($"Unlocking for message {ScriptExecutionMessageEvent.Event.EventedMethodName}-{eventParams.MessageId}");
            // A true result from unlock, while the session is not already cancelling, makes the
            // session start aborting.
            if (r && !session.CancelScriptExecution)
            {
                session.StartAborting();
            }
        }

        private void OnScriptExecutionFinished(object sender, EventArgs e)
        {
        }

        private void DisplayInVsOuputWindow(object sender, OracleSQLPlusUIOperationArgs<bool, QueryOutput> args)
        {
            // Output is buffered for a later batch only when it has a command, is not an error,
            // and the command has both BatchCommandOutput and CanExecute set. Errors and other
            // command output are flushed at once, and output without a command is sent on its own.
            bool batchedMode = false;
            if (args.PayLoad.Command != null && args.PayLoad.Type != ScriptExecutionMessageType.Error
                && (args.PayLoad.Command == null || args.PayLoad.Command.BatchCommandOutput)
                && (args.PayLoad.Command == null || args.PayLoad.Command.CanExecute))
                batchedMode = true;

            IQueryOutputItem queryScriptResultItem = new ScriptExecutionMessageEventParams
            {
                OwnerUri = ExecutionRequestParams.OwnerUri,
                ExecutionId = ExecutionRequestParams.ExecutionId,
                QueryId = args.PayLoad.Command != null ? args.PayLoad.Command.Id.ToString() : "",
                Message = args.PayLoad.Output,
                SqlQuery = args.PayLoad.Command != null ? args.PayLoad.Command.DisplaySQL : "",
                QueryType = args.PayLoad.Command != null ? (args.PayLoad.Command.StmtSubType == OracleSQLPlusStmtSubType.G_S_DESCRIBE ? QueryType.Desc : QueryType.Query) : QueryType.Query,
                MessageType = args.PayLoad.Type,
                OutputTarget = args.PayLoad.OutputTarget,
                Statement = args.PayLoad.Statement,
                MessageId = Guid.NewGuid().ToString()
            };
            if (batchedMode)
            {
                args.PayLoad.Command.AddOutputMessages(queryScriptResultItem);
            }
            else if (args.PayLoad.Command != null)
            {
                // The new item joins any output already buffered on the command, and BatchSend
                // sends and clears them all together.
                args.PayLoad.Command.AddOutputMessages(queryScriptResultItem);
                BatchSend(args.PayLoad.Command);
            }
            else
            {
                // Output with no command goes out as a single message event, using the same
                // prepare, send, unlock and possible abort sequence as BatchSend.
                var eventParams = queryScriptResultItem as ScriptExecutionMessageEventParams;
                Func<bool> unlock = this.session.QueryResultsManager.PrepareSyncMessage(eventParams);
                Logger.Log($"Sending message {ScriptExecutionMessageEvent.Event.EventedMethodName}-{queryScriptResultItem.MessageId}");
                HostingProviderService.SendEventToChannelAsync(ScriptExecutionMessageEvent.Event, queryScriptResultItem as ScriptExecutionMessageEventParams).Wait();
                Logger.Log($"Waiting for message {ScriptExecutionMessageEvent.Event.EventedMethodName}-{queryScriptResultItem.MessageId}");
                bool r = unlock();
                Logger.Log($"Unlocking for message {ScriptExecutionMessageEvent.Event.EventedMethodName}-{queryScriptResultItem.MessageId}");
                if (r && !session.CancelScriptExecution)
                {
                    session.StartAborting();
                }
            }

            args.ResultProcessor?.Invoke(true);
        }

        private void PromptForSubstitutionVariable(object sender, OracleSQLPlusUIOperationArgs<object, OracleSQLPlusSubstitutionUserInputEventArg> args)
        {
            OracleSQLPlusISQLCommand sqlCommand = args.PayLoad.Command;
            string prompt = string.Empty;

            // Example: a variable named DEPT with no prompt text gets "Enter value of DEPT:"; the
            // chosen prompt is written back into the payload before the input request is built.
            if (string.IsNullOrEmpty(args.PayLoad.PromptText))
            {
                prompt = "Enter value of " + args.PayLoad.Variable.Name + ":";
            }
            else
            {
                prompt = args.PayLoad.PromptText;
            }

            args.PayLoad.PromptText = prompt;

            var query = session.QueryResultsManager.GetQuery(sqlCommand.Id);

            OracleSQLPlusSubstitutionVariable orclVariable = args.PayLoad.Variable;
            var substitutionVariable = new InputVariable()
            {
                Name = orclVariable.Name,
                PromptText = args.PayLoad.PromptText,
                Value = orclVariable.Value,
                DataType = orclVariable.SQLPlusDataType
            };
            // .Result blocks this handler until the host returns a value and a cancel flag. A
            // cancel also cancels the whole run, yet the value is still passed to the result
            // processor.
            var resObj = session.QueryResultsManager.TakeSubstitutionVariableInput(query, OperationName.SubstituionVariableInput, substitutionVariable).Result;
            object resp = resObj.Item1;
            bool Cancelled = resObj.Item2;
            if (Cancelled)
                CancelScriptRun();

            if (args.ResultProcessor != null)
            {
                args.ResultProcessor(resp);
            }
        }

        /// <summary>
        /// Raises Cancel, which reaches the session's CancelExecutionHandler subscribed in
        /// InitializeSQLPlusSession.
        /// </summary>
        public void CancelScriptRun()
        {
            this.Cancel(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the first command, in the session's order, that either contains the selection's
        /// lines or follows a gap that holds the selection. It returns null when nothing matches,
        /// when the selection spans two commands, or when the session returns no command list.
        /// </summary>
        internal OracleSQLPlusISQLCommand GetCommandAt(ScriptSelection selection, string ownerUri)
        {
            OracleSQLPlusISQLCommand currentCommand = null;

            List<OracleSQLPlusISQLCommand> commands = this.session.GetCommands(ownerUri);

            if (commands != null)
            {
                for (int i = 0; i < commands.Count; i++)
                {
                    OracleSQLPlusISQLCommand current = commands[i];
                    //  0 indexed arrays
                    OracleSQLPlusISQLCommand next = (i + 1) < commands.Count ? commands[i + 1] : null;

                    // Check if cursor is inside the command region.
                    bool isCursorInsideCommand = IsCursorInsideCommand(current, selection);
                    /* Check if cursor is in whitespace region in between one command and another.
                     * Assume that cursor is on the following command if so.
                     * This will happen if the user selected an entire command without including the 
                     * delimiter and then did an execution.
                     */
                    bool isCursorInWhiteSpaceIsInBetweenRegion = IsCursorBetweenCurrentAndNext(current, next, selection);

                    if (isCursorInsideCommand | isCursorInWhiteSpaceIsInBetweenRegion)
                    {
                        currentCommand = isCursorInsideCommand ? current : next;
                        break;
                    }
                }
            }

            return currentCommand;
        }

        /// <summary>
        /// Uses strict comparisons: the selection must lie wholly after the current command's last
        /// line and before the next command's first line. It is always false for the last command,
        /// since next is null.
        /// </summary>
        private bool IsCursorBetweenCurrentAndNext(OracleSQLPlusISQLCommand currentCommand, OracleSQLPlusISQLCommand nextCommand, ScriptSelection selection)
        {
            if (currentCommand != null &&
                nextCommand != null &&
                currentCommand.EndLine < selection.StartLine &&
                nextCommand.StartLine > selection.EndLine)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares lines only, not columns, so a selection anywhere on a command's first or last
        /// line counts as inside it.
        /// </summary>
        private bool IsCursorInsideCommand(OracleSQLPlusISQLCommand command, ScriptSelection selection)
        {
            if ((command.StartLine <= selection.StartLine) &&
                (command.EndLine >= selection.EndLine))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cancels the running script before terminating the session; the false argument is passed
        /// straight to the session.
        /// </summary>
        public void TerminateSession()
        {
            CancelScriptRun();
            session.TerminateSession(false);
        }

        /// <summary>
        /// Returns the text to run and its absolute start column, which stays 0 unless a single
        /// command was picked at the cursor.
        /// </summary>
        internal (string, int) GetContent(ScriptExecutionRequestParams executeParams)
        {
            string scriptContent = string.Empty;
            int startIndex = 0;
            bool isCursor = false;
            if (executeParams.Selection != null)
            {
                // Selection positions are zero-based and shifted to one-based. Equal start and end
                // means a bare cursor rather than a selection: for example, (4,2) to (4,2) becomes
                // (5,3) to (5,3).
                FilePositionStartAtOne start = new FilePositionStartAtOne(executeParams.Selection.StartLine + 1, executeParams.Selection.StartColumn + 1);
                FilePositionStartAtOne end = new FilePositionStartAtOne(executeParams.Selection.EndLine + 1, executeParams.Selection.EndColumn + 1);
                if (end.Equals(start))
                {
                    isCursor = true;
                }
            }
            scriptContent = Queries.GetScriptContent(executeParams.ExecutionMode, executeParams.Selection, executeParams.OwnerUri);

            if (isCursor)
            {
                OracleSQLPlusISQLCommand command = GetCommandAt(executeParams.Selection, scriptContent);
                if (command != null)
                {
                    // The command's original SQL plus its terminator, with leading and trailing
                    // CR/LF removed, becomes the script. The request's selection is widened in
                    // place to that command's lines, so later steps see the whole command.
                    scriptContent = command.SQLOrig + command.StatementTerminator.Trim(new[] { '\r', '\n' });
                    ExpandSelectionAtCursorToIncludeCurrentCommand(executeParams, command);
                    startIndex = command.AbsoluteStartColumn;
                }
                else
                {
                    // A cursor that is not on any command runs nothing.
                    scriptContent = string.Empty;
                }
            }

            return (scriptContent, startIndex);
        }

        /// <summary>
        /// Mutates the caller's selection: the lines become the command's lines, and the columns
        /// run from 1 to Int32.MaxValue to cover whole lines.
        /// </summary>
        private static void ExpandSelectionAtCursorToIncludeCurrentCommand(ScriptExecutionRequestParams executeParams, OracleSQLPlusISQLCommand currentCommand)
        {
            executeParams.Selection.StartLine = currentCommand.StartLine;
            executeParams.Selection.EndLine = currentCommand.EndLine;
            executeParams.Selection.StartColumn = 1;
            executeParams.Selection.EndColumn = Int32.MaxValue;
        }

        internal List<OracleSQLPlusISQLCommand> FetchParsedQueries(string scriptContent, ScriptSourceType text)
        {
            // Both this and ExecuteScript do nothing while no session exists; this one returns
            // null in that case.
            if (this.session != null)
                return this.session.FetchParsedQueries(scriptContent, text);
            return null;
        }

        internal void ExecuteScript(string scriptContent, ScriptExecutionRequestSource requestSource, ScriptSourceType text)
        {
            if (this.session != null)
                this.session.ExecuteScript(scriptContent, text, requestSource);
        }

        /// <summary>
        /// Queues a history-only entry on the command, with trailing newline characters removed; it
        /// is sent only when the command's output is next batched.
        /// </summary>
        internal void LogQueryToHistoryView(string query, OracleSQLPlusISQLCommand sqlCommand)
        {
            IQueryOutputItem queryScriptResultItem = new ScriptExecutionMessageEventParams
            {
                OwnerUri = ExecutionRequestParams.OwnerUri,
                ExecutionId = ExecutionRequestParams.ExecutionId,
                SqlQuery = query.TrimEnd(Environment.NewLine.ToCharArray()),
                MessageType = ScriptExecutionMessageType.Message,
                LogInHistory = true,
                MessageId = Guid.NewGuid().ToString()
            };

            sqlCommand.AddOutputMessages(queryScriptResultItem);
        }

        internal void Update(DbConnection connection, ScriptExecutionRequestParams executeParams, Queries queries, string tnsadmin, string walletlocation)
        {
            // ExecutionRequestParams is replaced first, so messages from the updated session carry
            // the new OwnerUri and ExecutionId.
            ExecutionRequestParams = executeParams;
            session.Update(connection, executeParams, queries, tnsadmin, walletlocation);
        }

        /// <summary>
        /// Follows the same blocking pattern as the substitution prompt: it waits on .Result,
        /// cancels the run if the host cancelled, and still passes the response on.
        /// </summary>
        private void PromptToConfirmReconnect(object sender, OracleSQLPlusUIOperationArgs<string, OracleSQLPlusVariableUserInputEventArg> args)
        {
            OracleSQLPlusISQLCommand sqlCommand = args.PayLoad.Command;
            var query = session.QueryResultsManager.GetQuery(sqlCommand.Id);
            (string response, bool Cancelled) = session.QueryResultsManager.PromptToConfirmReconnect(query, args.PayLoad.InputVariable).Result;
            if (Cancelled)
                CancelScriptRun();

            args.ResultProcessor?.Invoke(response);
        }

        internal void PublishDiagnostics(List<Diagnostic> diags)
        {
            var diagnosticParameters = new PublishDiagnosticParameters();
            diagnosticParameters.Uri = ExecutionRequestParams.OwnerUri;
            diagnosticParameters.Diagnostics = diags.ToArray();

            // The diagnostics send is started but not awaited, unlike the output message sends,
            // which wait for completion.
            HostingProviderService.SendEventToChannelAsync(PublishDiagnosticEvent.Event, diagnosticParameters);
        }

        #endregion
        /// <summary>
        /// Payload for the output handler. Type defaults to the command's type, or to Message when
        /// there is no command, and Output starts as an empty string.
        /// </summary>
        public class QueryOutput
        {
            public QueryOutput() : this(null, false) { }

            public QueryOutput(OracleSQLPlusISQLCommand command, bool statement)
            {
                this.Command = command;
                this.Statement = statement;
                if (command != null)
                    this.Type = command.Type;
                else
                    this.Type = ScriptExecutionMessageType.Message;
            }

            public string Output { get; set; } = "";
            public ScriptExecutionMessageType Type { get; set; }

            public OracleSQLPlusISQLCommand Command { get; internal set; }

            public OutputTarget OutputTarget { get; internal set; }

            public bool Statement { get; set; }
        }
    }
}
