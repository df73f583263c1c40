using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.ServerEventHandler;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// The requests of the editor's query bookmark manager: the queries of a script to bookmark, whether a script
    /// begins with CONNECT, and the run of a bookmarked query
    /// </summary>
    partial class ScriptExecutionService
    {
        /// <summary>
        /// Answers queryBookmarkManager/bookmarkQuery: the queries of the selection of the workspace's document (of the whole
        /// document when there is no selection, only a cursor), split by the SQL*Plus parser with the settings of the
        /// script's session. IsInvalidQuery when there is no query or the parser knows a command not.
        /// </summary>
        internal Task<BookmarkQueryResponse> HandleBookmarkQueryRequestAsync(IContext<BookmarkQueryResponse> context, BookmarkQueryParams bookmarkParams)
        {
            Logger.Log("Processing bookmark query request");
            return Requests.AnswerAsync(context, () =>
            {
                string script = Queries.GetScriptContent(ScriptExecutionMode.Script, bookmarkParams.Selection, bookmarkParams.OwnerUri);
                List<OracleSQLPlusISQLCommand> commands = ParseQueries(bookmarkParams.OwnerUri, script);
                // Each query is its own text plus its terminator without line breaks, e.g. a
                // terminator ";\r\n" becomes ";".
                return Task.FromResult(new BookmarkQueryResponse(commands.Select(command => command.SQLOrig + command.StatementTerminator.Trim('\r', '\n')).ToList(),
                    commands.Count == 0 || commands.Any(command => command.StmtSubType == OracleSQLPlusStmtSubType.G_S_UNKNOWN), IsConnectFirst(commands)));
            }, ex => new BookmarkQueryResponse(new List<string>(), true, false));
        }

        /// <summary>
        /// Answers queryBookmarkManager/bookmarkQueryConnectFirstSQL: whether the first command of a script is CONNECT
        /// </summary>
        internal Task<DetectConnectAsStartSQLResponse> HandleDetectConnectAsStartSQLRequestAsync(IContext<DetectConnectAsStartSQLResponse> context,
            DetectConnectAsStartSQLParams detectParams)
        {
            Logger.Log("Processing detect connect as start SQL request");
            return Requests.AnswerAsync(context, () => Task.FromResult(new DetectConnectAsStartSQLResponse(IsConnectFirst(ParseQueries(detectParams.OwnerUri, detectParams.Script)))),
                ex => new DetectConnectAsStartSQLResponse(false));
        }

        /// <summary>
        /// Answers queryBookmarkManager/runBookmarkQuery when the query has run, as script/execute runs a script: in the
        /// session of the owner URI, on its connection, or on none when ExecuteWithoutConnection (a CONNECT of the query
        /// then connects the session); the output comes as the script events of the execution id
        /// </summary>
        internal async Task<RunBookmarkQueryResponse> HandleRunBookmarkQueryRequestAsync(IContext<RunBookmarkQueryResponse> context, RunBookmarkQueryParams runParams)
        {
            Logger.Log("Processing run bookmark query request");
            var executeParams = new ScriptExecutionRequestParams { OwnerUri = runParams?.OwnerUri, ExecutionId = runParams?.ExecutionId };
            // Run beside the dispatcher; the answer is sent only after the whole run ends. Missing
            // parameters give an empty text and no owner URI, which fails as a missing connection.
            await Task.Run(() => ExecuteAsync(executeParams, runParams?.SqlQuery ?? string.Empty, runParams?.ExecuteWithoutConnection ?? false));
            var response = new RunBookmarkQueryResponse();
            await context.SendResultAsync(response);
            return response;
        }

        /// <summary>
        /// The commands of a script but its comments, read by the parser of the owner's session when it has one
        /// </summary>
        private List<OracleSQLPlusISQLCommand> ParseQueries(string ownerUri, string script)
        {
            List<OracleSQLPlusISQLCommand> commands;
            // The session's parser splits with that session's settings; without a session a
            // standalone parser with its defaults is used.
            if (ownerUri != null && m_Integrators.TryGetValue(ownerUri, out OracleSQLPlusIntegrator integrator) && integrator.session != null)
            {
                commands = integrator.FetchParsedQueries(script, ScriptSourceType.Text);
            }
            else
            {
                using (var parser = new OracleSQLPlusScriptParser(script, null, WorkingMode.Parse, ScriptSourceType.Text))
                {
                    commands = parser.Parse(script);
                }
            }

            // Comments are dropped first, so a leading comment neither counts as a query nor hides
            // a first CONNECT.
            return commands.Where(command => !command.IsComment).ToList();
        }

        private static bool IsConnectFirst(List<OracleSQLPlusISQLCommand> commands)
        {
            // False for an empty script.
            return commands.Count > 0 && commands[0].StmtSubType == OracleSQLPlusStmtSubType.G_S_CONNECT;
        }
    }
}
