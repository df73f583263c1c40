/*
 * Serves the editor's script requests by running each script in a SQL*Plus session kept per owner
 * URI. A script/execute request is handed to ExecuteAsync on a pool thread, which opens or reuses
 * the connection, creates or updates the integrator and runs the text under a lock on that
 * integrator. script/cancel and script/consumeUserInput reach the same run through the two shared
 * dictionaries, by owner URI. A run that needs a value from the editor blocks in
 * WaitForUserInputAsync until an answer, a cancel or the timeout releases it. Initialize must run
 * first, because FailAsync, the waits and new integrators use the communication manager it stores.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.ServerEventHandler;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Services.ConnectionManager.Contracts;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Services.Workspace;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// Runs the editor's scripts through the SQL*Plus engine: one SQL*Plus session (through its integrator) per script,
    /// on the connection of the script's owner URI; the output goes back as script events
    /// </summary>
    partial class ScriptExecutionService : IHostedService
    {
        // The integrator, and so the SQL*Plus session, of each script, by owner URI.
        private readonly ConcurrentDictionary<string, OracleSQLPlusIntegrator> m_Integrators =
            new ConcurrentDictionary<string, OracleSQLPlusIntegrator>(StringComparer.Ordinal);

        // The runs that wait for the user's answer to script/userinputRequired, by owner URI.
        private readonly ConcurrentDictionary<string, OracleWaitForUserInputTask> m_WaitingTasks =
            new ConcurrentDictionary<string, OracleWaitForUserInputTask>(StringComparer.Ordinal);

        /// <summary>
        /// Set only by Initialize; null until then.
        /// </summary>
        private ICommunicationManager m_CommManager;

        public override void Initialize(ICommunicationManager commManager)
        {
            m_CommManager = commManager;
            // Every script/ request and the three query bookmark requests are bound here to their
            // handlers.
            commManager.AddRequestHandler(ScriptExecutionRequest.Type, HandleExecuteRequestAsync, true);
            commManager.AddRequestHandler(ScriptExecutionCancelRequest.Type, HandleCancelRequestAsync, true);
            commManager.AddRequestHandler(ConsumeUserInputRequest.Type, HandleConsumeUserInputRequestAsync, true);
            commManager.AddRequestHandler(SaveQueryResultRequest.Type, HandleSaveQueryResultRequestAsync, true);
            commManager.AddRequestHandler(QueryBookmarkRequest.Type, HandleBookmarkQueryRequestAsync, true);
            commManager.AddRequestHandler(DetectConnectAsStartSQLRequest.Type, HandleDetectConnectAsStartSQLRequestAsync, true);
            commManager.AddRequestHandler(RunBookmarkQueryRequest.Type, HandleRunBookmarkQueryRequestAsync, true);
        }

        public override Task<bool> ShutdownAsync()
        {
            Logger.Log("Script execution service is shutting down");
            // Runs blocked on editor input are finished as cancelled before the sessions they
            // belong to are terminated.
            foreach (OracleWaitForUserInputTask task in m_WaitingTasks.Values)
            {
                task.FinishTask(true);
            }

            // An integrator can exist without a session when its first run failed before
            // InitializeSQLPlusSession, so only those with one are terminated.
            foreach (OracleSQLPlusIntegrator integrator in m_Integrators.Values.Where(i => i.session != null))
            {
                integrator.TerminateSession();
            }

            return Task.FromResult(true);
        }

        internal async Task<ScriptExecutionResponse> HandleExecuteRequestAsync(IContext<ScriptExecutionResponse> context, ScriptExecutionRequestParams executeParams)
        {
            Logger.Log("Processing script execution request");
            // The run goes on beside the dispatcher, which must stay free for script/cancel and script/consumeUserInput.
            ScriptExecutionResponse response = await Task.Run(() => ExecuteAsync(executeParams));
            // The response is both sent through the context and returned to the caller.
            await context.SendResultAsync(response);
            return response;
        }

        /// <summary>
        /// Runs a script of an owner URI on its connection, in its SQL*Plus session: the text given, else the whole
        /// script, the selection or the command at the cursor of the workspace's copy of the document; withoutConnection
        /// lets a script without connection run (unconnected until a CONNECT of it)
        /// </summary>
        internal async Task<ScriptExecutionResponse> ExecuteAsync(ScriptExecutionRequestParams executeParams, string scriptContent = null, bool withoutConnection = false)
        {
            string ownerUri = executeParams?.OwnerUri;
            // An empty owner URI never reaches the connection service and yields no connection.
            DbConnection connection = string.IsNullOrEmpty(ownerUri) ? null
                : await LanguageServerHost.Instance.ServiceRegistry.GetService<ConnectionServiceProvider>().GetOrOpenConnectionAsync(ownerUri, ConnectionUsageType.Default);
            // Fails unless there is a connection, or withoutConnection is set and an owner URI is
            // given. Examples: withoutConnection true with an empty URI fails; withoutConnection
            // true with a URI and no connection goes on unconnected.
            if (connection == null && (!withoutConnection || string.IsNullOrEmpty(ownerUri)))
            {
                return await FailAsync(executeParams, string.Format(LocalizedResources.ConnectionDoesNotExist, ownerUri));
            }

            // The file may be missing when the text is passed in, as for a bookmarked query;
            // GetStartPath then falls back to the current directory.
            PLSQLScriptFile file = LanguageServerHost.Instance.ServiceRegistry.GetService<WorkspaceService>()?.Workspace?.GetExistingFile(ownerUri);
            if (file == null && scriptContent == null)
            {
                return await FailAsync(executeParams, LocalizedResources.WorkSpaceFileNotFound);
            }

            // After the check above the owner URI is never null or empty here, as the dictionary
            // key requires. The executeParams given to the factory serve only a newly created
            // integrator; later runs pass theirs through Update.
            OracleSQLPlusIntegrator integrator = m_Integrators.GetOrAdd(ownerUri, uri => new OracleSQLPlusIntegrator(m_CommManager, executeParams));
            bool cancelled;
            try
            {
                // Runs of one script are serialized: a second script/execute for the same URI
                // waits here until the first ends. Cancel takes no lock, so it can still stop a
                // run in progress.
                lock (integrator)
                {
                    DbProvider provider = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);
                    string tnsAdmin = ConnectionServiceProvider.GetTnsAdmin(null);
                    string walletLocation = ConnectionServiceProvider.GetWalletLocation(null);
                    if (integrator.session == null)
                    {
                        // The first run of a script creates its session, with the script's folder
                        // as the start path for relative file names.
                        integrator.InitializeSQLPlusSession(connection, provider, tnsAdmin, walletLocation, new Queries(), GetStartPath(file), ownerUri, false, null);
                    }
                    else
                    {
                        integrator.Update(connection, executeParams, new Queries(), tnsAdmin, walletLocation);
                    }

                    if (scriptContent == null)
                    {
                        // Without given text, the integrator selects the whole script, the
                        // selection or the command at the cursor from the request.
                        scriptContent = integrator.GetContent(executeParams).Item1;
                    }

                    // Whitespace only text is not run; the error for it is sent after the lock is
                    // released.
                    if (!string.IsNullOrWhiteSpace(scriptContent))
                    {
                        integrator.ExecuteScript(scriptContent, ScriptExecutionRequestSource.ScriptExecution, ScriptSourceType.Text);
                    }

                    // Read while the lock is held, so the flag belongs to this run before a queued
                    // run takes the integrator.
                    cancelled = integrator.session.CancelScriptExecution;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Any failure while setting up or running is shown in the script output and
                // answered as an Error.
                return await FailAsync(executeParams, ex.Message);
            }

            if (string.IsNullOrWhiteSpace(scriptContent))
            {
                return await FailAsync(executeParams, LocalizedResources.NoQuerySelected);
            }

            // A cancelled run answers with an Error type and the cancelled text; a finished one
            // with a Message type.
            return new ScriptExecutionResponse
            {
                MessageType = cancelled ? ScriptExecutionMessageType.Error : ScriptExecutionMessageType.Message,
                Message = cancelled ? LocalizedResources.ScriptExecutionCancelled : LocalizedResources.ScriptExecutionFinished
            };
        }

        internal async Task<ScriptExecutionResponse> HandleCancelRequestAsync(IContext<ScriptExecutionResponse> context, ScriptExecutionRequestParams cancelParams)
        {
            Logger.Log("Processing script cancel request");
            bool cancelled = Cancel(cancelParams?.OwnerUri);
            // Here a successful cancel is a Message; Error means nothing ran and nothing waited
            // for that URI.
            var response = new ScriptExecutionResponse
            {
                MessageType = cancelled ? ScriptExecutionMessageType.Message : ScriptExecutionMessageType.Error,
                Message = cancelled ? LocalizedResources.ScriptExecutionCancelled : LocalizedResources.QueryNotFound
            };
            await context.SendResultAsync(response);
            return response;
        }

        /// <summary>
        /// Stops the run of a script, also while it waits for the user; false when nothing runs
        /// </summary>
        internal bool Cancel(string ownerUri)
        {
            bool cancelled = false;
            // Only a session that exists and has not completed is stopped.
            if (ownerUri != null && m_Integrators.TryGetValue(ownerUri, out OracleSQLPlusIntegrator integrator) && integrator.session != null && !integrator.session.IsCompleted)
            {
                integrator.CancelScriptRun();
                cancelled = true;
            }

            // Both steps may apply: a run waiting for the editor is stopped in its session and
            // released from its wait.
            if (ownerUri != null && m_WaitingTasks.TryGetValue(ownerUri, out OracleWaitForUserInputTask task))
            {
                task.FinishTask(true);
                cancelled = true;
            }

            return cancelled;
        }

        internal async Task<ConsumeUserInputResponse> HandleConsumeUserInputRequestAsync(IContext<ConsumeUserInputResponse> context, UserInputParams inputParams)
        {
            Logger.Log("Processing consume user input request");
            var response = new ConsumeUserInputResponse { MessageType = ConsumeUserInputResponseMessageType.Success };
            // The answer goes to the single waiting task of the owner URI; with none waiting, the
            // request is answered as an error.
            if (inputParams?.OwnerUri != null && m_WaitingTasks.TryGetValue(inputParams.OwnerUri, out OracleWaitForUserInputTask task))
            {
                task.HandlerToFinishWaitingTask(inputParams);
            }
            else
            {
                response.MessageType = ConsumeUserInputResponseMessageType.Error;
                response.Message = LocalizedResources.QueryNotFound;
            }

            await context.SendResultAsync(response);
            return response;
        }

        /// <summary>
        /// Asks the editor for input (script/userinputRequired) and waits until script/consumeUserInput answers, the run
        /// is cancelled or the time is up; the answer has CancelScript set in the two last cases
        /// </summary>
        internal async Task<UserInputParams> WaitForUserInputAsync(UserInputParams inputParams, Query query, int timeout)
        {
            // WaitingTaskHandle is created but not started; starting it in the handler is what
            // completes the wait below.
            var task = new OracleWaitForUserInputTask
            {
                OwnerUri = inputParams.OwnerUri,
                ExecutionId = inputParams.ExecutionId,
                MessageId = Guid.NewGuid().ToString(),
                Query = query,
                UserInputParams = inputParams,
                WaitingTaskHandle = new Task(() => { })
            };
            // The lock and the Created check let only the first answer through: later calls, or
            // calls after the task has started, leave UserInputParams as it is. A null answer
            // keeps the original parameters.
            task.HandlerToFinishWaitingTask = answer =>
            {
                lock (task)
                {
                    if (task.WaitingTaskHandle.Status == TaskStatus.Created)
                    {
                        task.UserInputParams = answer ?? task.UserInputParams;
                        task.WaitingTaskHandle.Start();
                    }
                }

                return task.UserInputParams;
            };

            // One wait per owner URI: a wait still registered for the URI is finished as cancelled
            // and replaced by this one.
            m_WaitingTasks.AddOrUpdate(inputParams.OwnerUri, task, (uri, previous) => { previous.FinishTask(true); return task; });
            // The task is registered before the event is sent, so an answer that comes back at
            // once finds it.
            await m_CommManager.SendEventToChannelAsync(UserInputRequiredEvent.Event, inputParams);
            // If the delay ends first (for example the 120000 ms default of QueryResultsManager),
            // the timeout is shown in the script output and the task is finished as cancelled.
            if (await Task.WhenAny(task.WaitingTaskHandle, Task.Delay(timeout)) != task.WaitingTaskHandle)
            {
                await FailAsync(new ScriptExecutionRequestParams { OwnerUri = inputParams.OwnerUri, ExecutionId = inputParams.ExecutionId }, LocalizedResources.UserInputTimedOut);
                task.FinishTask(true);
            }

            // Removes the entry only if it still holds this task, so a newer wait put in by
            // AddOrUpdate stays registered.
            m_WaitingTasks.TryRemove(new KeyValuePair<string, OracleWaitForUserInputTask>(inputParams.OwnerUri, task));
            // Returns the answer, or the parameters as finishing the task left them.
            return task.UserInputParams;
        }

        internal async Task<ScriptExecutionResponse> HandleSaveQueryResultRequestAsync(IContext<ScriptExecutionResponse> context, SaveQueryResultRequestParams saveParams)
        {
            Logger.Log("Processing save query result request");
            Query query = null;
            // A missing integrator, session, query or result id all end in the QueryNotFound
            // answer below.
            if (saveParams?.OwnerUri != null && m_Integrators.TryGetValue(saveParams.OwnerUri, out OracleSQLPlusIntegrator integrator))
            {
                query = integrator.session?.QueryResultsManager.GetQuery(saveParams.QueryId);
            }

            return await Requests.AnswerAsync(context, async () =>
            {
                if (query == null || saveParams.QueryResultId == null || !query.QueryResults.ContainsKey(saveParams.QueryResultId))
                {
                    return new ScriptExecutionResponse { MessageType = ScriptExecutionMessageType.Error, Message = LocalizedResources.QueryNotFound };
                }
                // The result is appended to the file in its text layout; the lambda passed last
                // turns an exception into an Error response with its message.
                await query.SaveQueryResultAsync(saveParams);
                return new ScriptExecutionResponse { MessageType = ScriptExecutionMessageType.Message, Message = LocalizedResources.SuccessfullySavedToFile };
            }, ex => new ScriptExecutionResponse { MessageType = ScriptExecutionMessageType.Error, Message = ex.Message });
        }

        // Shows an error of the run in the script output and answers it.
        private async Task<ScriptExecutionResponse> FailAsync(ScriptExecutionRequestParams executeParams, string message)
        {
            Logger.Log(message);
            // The message has no query id and a new message id; OutputTarget keeps its default,
            // ScriptOutput.
            await m_CommManager.SendEventToChannelAsync(ScriptExecutionMessageEvent.Event, new ScriptExecutionMessageEventParams
            {
                OwnerUri = executeParams?.OwnerUri,
                ExecutionId = executeParams?.ExecutionId,
                MessageType = ScriptExecutionMessageType.Error,
                Message = message,
                MessageId = Guid.NewGuid().ToString(),
                RequestMessageType = ScriptExecutionMessageEvent.Event.EventedMethodName
            });
            return new ScriptExecutionResponse { MessageType = ScriptExecutionMessageType.Error, Message = message };
        }

        // The folder that @@ and relative file names start from: the script's own folder, else the current one.
        private static string GetStartPath(PLSQLScriptFile file)
        {
            // A file path without a folder part gives a null or empty folder, as a missing file
            // does.
            string folder = file == null ? null : Path.GetDirectoryName(file.FilePhysicalPath);
            // Example: for a file at C:\s\a.sql, C:\s is used if it exists; otherwise the
            // process's current directory is used.
            return string.IsNullOrEmpty(folder) || !Directory.Exists(folder) ? Directory.GetCurrentDirectory() : folder;
        }
    }
}
