using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Infrastructure;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// The queries of a SQL*Plus session's runs, their result sets, and the messages of the run that wait for the editor
    /// </summary>
    internal class QueryResultsManager
    {
        private readonly OracleSQLPlusSession m_Session;
        private readonly ConcurrentDictionary<string, Query> m_Queries = new ConcurrentDictionary<string, Query>();
        private readonly ConcurrentDictionary<string, string> m_LastResult = new ConcurrentDictionary<string, string>();

        // Time the editor has to answer when the input is not for a query (2 minutes, as Query's).
        private const int SubstitutionVariableTimeOut = 2 * 60000;

        /// <summary>
        /// Creates the manager of a session
        /// </summary>
        public QueryResultsManager(OracleSQLPlusSession session)
        {
            m_Session = session;
        }

        /// <summary>
        /// The owner URI of the current request wins; the session's own is used when there are no
        /// request parameters.
        /// </summary>
        private string OwnerUri => m_Session.ExecutionRequestParams?.OwnerUri ?? m_Session.OwnerUri;

        /// <summary>
        /// Null when the session has no request parameters.
        /// </summary>
        private string ExecutionId => m_Session.ExecutionRequestParams?.ExecutionId;

        /// <summary>
        /// Registers the query of a command about to run
        /// </summary>
        public void AddQuery(QueryInfo queryInfo)
        {
            // Replaces any query of the same id, so results stored under the old one are no longer
            // found; both tokens are None.
            m_Queries[queryInfo.Id] = new Query(OwnerUri, OwnerUri, ExecutionId, queryInfo.Id, queryInfo, CancellationToken.None, CancellationToken.None);
        }

        /// <summary>
        /// The query of a command; null when there is none
        /// </summary>
        public Query GetQuery(string queryId)
        {
            // A null id gives null, since a ConcurrentDictionary lookup with a null key throws.
            return queryId != null && m_Queries.TryGetValue(queryId, out Query query) ? query : null;
        }

        /// <summary>
        /// Reads a result set of a query (a SELECT, a ref cursor, an implicit result) with its SQL*Plus headings and
        /// record format; returns the identifier of the result
        /// </summary>
        public string AddQueryAndResults(QueryInfo queryInfo, DbDataReader reader, int longSize, string header, string dataRecordFormat, DbProvider provider, string nullText)
        {
            Query query = GetQuery(queryInfo.Id);
            // A result can arrive for a query that was never added; it is registered here.
            if (query == null)
            {
                AddQuery(queryInfo);
                query = GetQuery(queryInfo.Id);
            }

            // A new id per result set, so several result sets of one query (implicit results) are
            // kept side by side.
            string resultId = Guid.NewGuid().ToString();
            // The constructor reads every row now; longSize becomes the initial LOB fetch size and
            // the query text the result's name.
            query.QueryResults[resultId] = new QueryResult(reader, CancellationToken.None, CancellationToken.None, queryInfo, longSize, queryInfo.QueryString, provider, nullText, m_Session.SET_LOBOFFSET.Value)
            {
                Header = header ?? string.Empty,
                RecordFormat = dataRecordFormat
            };
            // Only the newest result of each query is remembered for PrepareDataResultsMessage.
            m_LastResult[queryInfo.Id] = resultId;
            return resultId;
        }

        /// <summary>
        /// The data message of the last result set of a query, with the SQL*Plus feedback line after its records (only the
        /// feedback when it has none)
        /// </summary>
        public Task<ScriptExecutionDataEventParams> PrepareDataResultsMessage(QueryInfo queryInfo)
        {
            // With no result, resultId stays null and the message carries only the ids, without
            // columns, rows or text.
            m_LastResult.TryGetValue(queryInfo.Id, out string resultId);
            return Task.FromResult(GetDataMessage(queryInfo.Id, resultId, OwnerUri));
        }

        /// <summary>
        /// The data message of the result set a ref cursor bind variable holds (PRINT)
        /// </summary>
        public Task<ScriptExecutionDataEventParams> GetBindVariableResults(QueryInfo queryInfo, OracleSQLPlusBindVariable bindVariable, string ownerUri)
        {
            ScriptExecutionDataEventParams message = GetDataMessage(queryInfo.Id, bindVariable.CurrentResultSetId, ownerUri);
            message.BindVariableName = bindVariable.Name;
            return Task.FromResult(message);
        }

        /// <summary>
        /// Writes a result set to a file
        /// </summary>
        public Task SaveQueryResultAsync(string queryId, string queryResultId, string filePath)
        {
            Query query = GetQuery(queryId);
            if (query == null || queryResultId == null)
            {
                return Task.CompletedTask;
            }

            return query.SaveQueryResultAsync(new SaveQueryResultRequestParams { OwnerUri = OwnerUri, QueryId = queryId, QueryResultId = queryResultId, FilePath = filePath });
        }

        /// <summary>
        /// Prepares a message before it is sent; the function returned after sending tells whether the message stops the
        /// run: none does (a cancel stops it through the session's CancelScriptExecution)
        /// </summary>
        public Func<bool> PrepareSyncMessage(IOutputItem eventParams)
        {
            // Always false: no message stops the run here.
            return () => false;
        }

        /// <summary>
        /// A value from the editor (a substitution variable, ACCEPT, a user name or password): script/userinputRequired,
        /// then the answer of script/consumeUserInput; true when there is none (the run is cancelled or the time is up)
        /// </summary>
        public async Task<(object, bool)> TakeSubstitutionVariableInput(Query query, OperationName operationName, InputVariable variable)
        {
            UserInputParams answer = await AskUserAsync(query, operationName, variable);
            // Only the first input variable's value is taken; the rest are ignored.
            return answer.CancelScript ? (null, true) : (answer.inputVariables?.FirstOrDefault()?.Value, false);
        }

        /// <summary>
        /// Whether to reconnect, from the editor; true when there is no answer
        /// </summary>
        public async Task<(string response, bool Cancelled)> PromptToConfirmReconnect(Query query, InputVariable variable)
        {
            UserInputParams answer = await AskUserAsync(query, OperationName.PromptConnectionReconnect, variable);
            // The answer is turned into text, empty when the editor sent no value.
            return answer.CancelScript ? (string.Empty, true) : (answer.inputVariables?.FirstOrDefault()?.Value?.ToString() ?? string.Empty, false);
        }

        private Task<UserInputParams> AskUserAsync(Query query, OperationName operationName, InputVariable variable)
        {
            UserInputParams inputParams = new UserInputParams
            {
                OwnerUri = OwnerUri,
                ExecutionId = ExecutionId,
                QueryId = query?.QueryId,
                QueryString = query?.QueryInfo?.QueryString,
                OperationName = operationName
            };
            inputParams.inputVariables.Add(variable);

            // Without the service, the request is answered as cancelled at once instead of
            // waiting.
            ScriptExecutionService service = LanguageServerHost.Instance?.ServiceRegistry?.GetService<ScriptExecutionService>();
            if (service == null)
            {
                inputParams.CancelScript = true;
                return Task.FromResult(inputParams);
            }

            // The query's own timeout when there is a query, else 2 minutes.
            return service.WaitForUserInputAsync(inputParams, query, query?.SubstitutionVariableTimeOut ?? SubstitutionVariableTimeOut);
        }

        private ScriptExecutionDataEventParams GetDataMessage(string queryId, string resultId, string ownerUri)
        {
            ScriptExecutionDataEventParams message = new ScriptExecutionDataEventParams
            {
                OwnerUri = ownerUri,
                ExecutionId = ExecutionId,
                QueryId = queryId,
                QueryResultId = resultId
            };

            Query query = GetQuery(queryId);
            if (query != null && resultId != null && query.QueryResults.TryGetValue(resultId, out QueryResult result))
            {
                message.Columns = result.Columns;
                message.Rows = result.Rows;
                // Without rows only the feedback is sent. With rows, e.g. two: "r1⏎r2⏎" + "⏎" +
                // footer, a blank line before the count.
                message.Text = (result.Rows.Count == 0 ? string.Empty : result.GetText()) + GetFeedback(result.Rows.Count);
            }

            return message;
        }

        // The footer of a SELECT in the text results, with a blank line before the row count
        private string GetFeedback(int rowCount)
        {
            string footer = OracleUILTextQueryResult.GetSelectStatementFooter(m_Session, rowCount);
            // GetText already ends each record with a newline, so this extra one makes the blank
            // line; an empty footer adds nothing.
            return rowCount > 0 && footer.Length > 0 ? Environment.NewLine + footer : footer;
        }
    }
}
