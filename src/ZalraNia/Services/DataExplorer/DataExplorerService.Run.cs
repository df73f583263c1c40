using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using Oracle.Tools.Shared.ManagedSqlPlus;
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.ScriptExecutionService;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using QueryResult = ZalraNia.Services.ScriptExecutionService.QueryResult;

namespace ZalraNia.Services.DataExplorer
{
    /// <summary>
    /// The runs of the data explorer: a procedure, function or package method with the parameter values the user gives,
    /// and the rows of a table or view. Each runs as a Query of the script execution service; its output goes to the
    /// editor as the script events of the request's execution id.
    /// </summary>
    partial class DataExplorerService
    {
        // The bind variable of a function's result, as Query reads it back
        private const string ReturnValueName = "ReturnValue";

        /// <summary>
        /// A failure becomes an Error response that carries the exception's message.
        /// </summary>
        internal Task<RunCodeObjectResponse> HandleRunCodeObjectRequestAsync(IContext<RunCodeObjectResponse> context, RunCodeObjectRequestParams runParams)
        {
            Logger.Log("Processing run code object request");
            // The run goes on beside the dispatcher, which must stay free for the answer of script/consumeUserInput.
            return Task.Run(() => Requests.AnswerAsync(context, () => RunCodeObjectAsync(runParams),
                ex => new RunCodeObjectResponse { MessageType = RunCodeObjectResponseMessageType.Error, Message = ex.Message }));
        }

        internal Task<DataExplorerFetchBasicObjectPropertiesResponse> HandleShowObjectDataRequestAsync(IContext<DataExplorerFetchBasicObjectPropertiesResponse> context,
            DataExplorerBasicObjectPropertiesParams showParams)
        {
            Logger.Log("Processing show object data request");
            // A failure answers an empty response, with no object and no message.
            return Task.Run(() => Requests.AnswerAsync(context, () => ShowObjectDataAsync(showParams), ex => new DataExplorerFetchBasicObjectPropertiesResponse()));
        }

        /// <summary>
        /// Asks the user for the values of the IN and IN/OUT parameters of the code object (script/userinputRequired), runs it
        /// and sends the message of the run, the values of its OUT parameters and result, and the rows of its cursors
        /// </summary>
        private async Task<RunCodeObjectResponse> RunCodeObjectAsync(RunCodeObjectRequestParams runParams)
        {
            // The explorer's connection is used when it is given; otherwise the run connects
            // through the editor's.
            string connectionUri = runParams.ConnectionUri ?? runParams.OwnerUri;
            // QueryString joins schema, package and object with dots, skipping empty parts and
            // quoting each only where needed. For example, HR, null, GET_EMP gives HR.GET_EMP, and
            // HR, PKG, GET_EMP gives HR.PKG.GET_EMP.
            var queryInfo = new QueryInfo
            {
                Id = Guid.NewGuid().ToString(),
                QueryType = QueryType.RunCodeObject,
                QueryString = string.Join(".", new[] { runParams.SchemaName, runParams.ParentName, runParams.ObjectName }.Where(name => !string.IsNullOrEmpty(name)).Select(Identifier))
            };
            // Bind variables are keyed by parameter name, except the result. Input answers are
            // matched by these keys.
            foreach (CodeObjectParameterBase parameter in GetParameters(runParams, connectionUri))
            {
                // Query binds the result by the quoted name and reads its type as a PLSQLType name
                queryInfo.BindVariables.Add(parameter.IsReturnValue ? UtilsBase.FormatIdentifier(ReturnValueName) : parameter.Name, new BindVariable
                {
                    Name = parameter.IsReturnValue ? ReturnValueName : parameter.Name,
                    Direction = parameter.Direction,
                    DataType = parameter.IsReturnValue ? parameter.StronglyTypedDataType.ToString() : parameter.DataType,
                    PLSQLDataType = parameter.StronglyTypedDataType,
                    Parameter = parameter,
                    HasDefault = parameter.HasDefault
                });
            }

            // Both tokens are None, so the run can only be stopped by cancelling the input prompt.
            var query = new Query(runParams.OwnerUri, connectionUri, runParams.ExecutionId, queryInfo.Id, queryInfo, CancellationToken.None, CancellationToken.None);
            if (query.IsUserInputNeeded)
            {
                var input = new UserInputParams
                {
                    OwnerUri = runParams.OwnerUri,
                    ExecutionId = runParams.ExecutionId,
                    QueryId = queryInfo.Id,
                    QueryString = queryInfo.QueryString,
                    OperationName = OperationName.RunCodeObject
                };
                // Every variable whose direction is not exactly "OUT" is offered for input.
                input.inputVariables.AddRange(queryInfo.BindVariables.Values.Where(variable => variable.Direction != "OUT").Select(variable => new InputVariable(variable)));
                UserInputParams answer = await LanguageServerHost.Instance.ServiceRegistry.GetService<ScriptExecutionService.ScriptExecutionService>()
                    .WaitForUserInputAsync(input, query, query.UserInputTimeOut);
                // A cancel returns before the run, so no script/message event is sent.
                if (answer.CancelScript)
                {
                    return new RunCodeObjectResponse { MessageType = RunCodeObjectResponseMessageType.Cancelled, Message = LocalizedResources.ScriptExecutionCancelled };
                }
                // A null answer list is tolerated. Names that match no bind variable key are
                // ignored, and those variables keep no value.
                foreach (InputVariable value in answer.inputVariables ?? new List<InputVariable>())
                {
                    if (value.Name != null && queryInfo.BindVariables.TryGetValue(value.Name, out BindVariable variable))
                    {
                        variable.Value = value.Value;
                        variable.UseDefaultValueForBinding = value.UseDefaultValueForBinding;
                        variable.UseNullValueForBinding = value.UseNullValueForBinding;
                    }
                }
            }

            // The message is sent whether or not the run succeeds; outputs are sent only when the
            // query executed.
            ScriptExecutionMessageEventParams message = await RunQueryAsync(query, runParams.OwnerUri);
            if (query.HasExecuted)
            {
                // The OUT values split into cursors (a value naming a result of the query) and plain values
                ILookup<bool, BindVariable> outputs = queryInfo.BindVariables.Values.Where(variable => variable.Direction != "IN")
                    .ToLookup(variable => variable.Value is string id && query.QueryResults.ContainsKey(id));
                foreach (BindVariable cursor in outputs[true])
                {
                    await SendDataAsync(query, runParams.OwnerUri, (string)cursor.Value, cursor.Name, cursor.IsImplicitRefCursor);
                }
                List<InputVariable> values = outputs[false].Select(variable => new InputVariable(variable)).ToList();
                // All plain OUT values go in one row. Rows format with the invariant culture,
                // while Text concatenates with the current culture.
                if (values.Count > 0)
                {
                    await m_commManager.SendEventToChannelAsync(ScriptExecutionDataEvent.Event, new ScriptExecutionDataEventParams
                    {
                        OwnerUri = runParams.OwnerUri,
                        ExecutionId = runParams.ExecutionId,
                        QueryId = queryInfo.Id,
                        Columns = values.Select(value => new ColumnInfo { Name = value.Name, OriginalName = value.Name, DataType = value.DataType }).ToList(),
                        Rows = new List<string[]> { values.Select(value => Convert.ToString(value.Value, CultureInfo.InvariantCulture)).ToArray() },
                        Text = string.Concat(values.Select(value => value.Name + " = " + value.Value + Environment.NewLine)),
                        RequestMessageType = ScriptExecutionDataEvent.Event.EventedMethodName
                    });
                }
            }
            // Only an Error message maps to Error; every other message type, including a run that
            // never executed, reports Success.
            return new RunCodeObjectResponse
            {
                MessageType = message.MessageType == ScriptExecutionMessageType.Error ? RunCodeObjectResponseMessageType.Error : RunCodeObjectResponseMessageType.Success,
                Message = message.Message
            };
        }

        /// <summary>
        /// Selects the rows of a table or view and sends them (at most ShowDataFetchSize of them, when it is set); answers
        /// with the basic properties of the object
        /// </summary>
        private async Task<DataExplorerFetchBasicObjectPropertiesResponse> ShowObjectDataAsync(DataExplorerBasicObjectPropertiesParams showParams)
        {
            // Properties and rows come from the explorer's connection, but the events go to the
            // editor's owner URI.
            string connectionUri = showParams.ConnectionUri ?? showParams.OwnerUri;
            DbConnection connection = await GetConnectionAsync(connectionUri);
            var response = new DataExplorerFetchBasicObjectPropertiesResponse();
            // The lock serializes use of the shared connection with the other handlers that lock
            // it. The object is looked up as a table first, then as a view.
            lock (connection)
            {
                response.Object = DBObjectBasicProps.GetBasicPropertiesFromDB(OracleDDEXObjectTypes.OraDDEX_Table, showParams.ObjectName, showParams.SchemaName, connection, Provider);
                // When neither exists, the response holds the view lookup's result.
                if (!response.Object.ObjectExists)
                {
                    response.Object = DBObjectBasicProps.GetBasicPropertiesFromDB(OracleDDEXObjectTypes.OraDDEX_View, showParams.ObjectName, showParams.SchemaName, connection, Provider);
                }
            }

            var queryInfo = new QueryInfo
            {
                Id = Guid.NewGuid().ToString(),
                QueryType = QueryType.Query,
                QueryString = "SELECT * FROM " + Identifier(showParams.SchemaName) + "." + Identifier(showParams.ObjectName)
            };
            // a Query connects through its owner URI: the one of the explorer's connection
            var query = new Query(connectionUri, connectionUri, showParams.ExecutionId, queryInfo.Id, queryInfo, CancellationToken.None, CancellationToken.None);
            // The message event goes to the editor, even though the query ran under the connection
            // URI.
            await RunQueryAsync(query, showParams.OwnerUri);
            // The rows of a plain SELECT are kept under EMPTYGUID; there is nothing to send when
            // that key is missing.
            if (query.QueryResults.TryGetValue(OracleSQLPlusConstants.EMPTYGUID, out QueryResult rows))
            {
                // A fetch size of 0 or less means no limit. For example, a size of 100 with 250
                // rows fetched removes 150 rows starting at index 100. All rows are fetched first;
                // only what is sent is cut.
                if (showParams.ShowDataFetchSize > 0 && rows.Rows.Count > showParams.ShowDataFetchSize)
                {
                    rows.Rows.RemoveRange(showParams.ShowDataFetchSize, rows.Rows.Count - showParams.ShowDataFetchSize);
                }
                await SendDataAsync(query, showParams.OwnerUri, OracleSQLPlusConstants.EMPTYGUID, null, false);
            }
            return response;
        }

        /// <summary>
        /// The parameters of the code object of a run code object request, in their order, the result of a function first
        /// </summary>
        private static List<CodeObjectParameterBase> GetParameters(RunCodeObjectRequestParams runParams, string connectionUri)
        {
            // Throws NotConnected when the connection has no data model, and the run answers
            // Error.
            DataModelConnection dataModel = ConnectionService.GetDataModelConnection(connectionUri) ?? throw NotConnected(connectionUri);
            var restrictions = new List<OracleDDEXRestriction> { new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_OwnerName, runParams.SchemaName) };
            OracleDDEXObjectTypes type;
            // An empty ParentName means a standalone object. Only a function uses function
            // parameter rows; every other type is read as a procedure.
            if (string.IsNullOrEmpty(runParams.ParentName))
            {
                type = runParams.ObjectType == OracleDDEXObjectTypes.OraDDEX_Function ? OracleDDEXObjectTypes.OraDDEX_FunctionParameter : OracleDDEXObjectTypes.OraDDEX_StoredProcedureParameter;
                restrictions.Add(new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_ParentObjectName, runParams.ObjectName));
            }
            else
            {
                type = OracleDDEXObjectTypes.OraDDEX_PackageStoredProcedureParameter;
                restrictions.Add(new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_ParentObjectName, runParams.ParentName));
                restrictions.Add(new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_ObjectName, runParams.ObjectName));
                // uint.Parse throws on a null or non-numeric MethodId, and the run answers Error.
                restrictions.Add(new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_ObjectId, uint.Parse(runParams.MethodId, CultureInfo.InvariantCulture)));
            }
            // The data model is shared per connection with getObjects, which locks it too.
            lock (dataModel)
            {
                dataModel.GetObjects(type, restrictions.ToArray(), null, true, out Oracle.Tools.Shared.DataModel.QueryResult rows, out int count);
                return rows.Select(row => (CodeObjectParameterBase)DataExplorerObjects.Create(type, row.Row)).ToList();
            }
        }

        /// <summary>
        /// Runs a query and sends its message as the owner's script/message
        /// </summary>
        private async Task<ScriptExecutionMessageEventParams> RunQueryAsync(Query query, string ownerUri)
        {
            // The query's message has its owner replaced with the editor's URI before it is sent.
            await query.ExecuteAsync();
            ScriptExecutionMessageEventParams message = query.QueryEventParams;
            message.OwnerUri = ownerUri;
            message.RequestMessageType = ScriptExecutionMessageEvent.Event.EventedMethodName;
            await m_commManager.SendEventToChannelAsync(ScriptExecutionMessageEvent.Event, message);
            return message;
        }

        /// <summary>
        /// Sends a result set of a query as the owner's script/data
        /// </summary>
        private Task SendDataAsync(Query query, string ownerUri, string resultId, string bindVariableName, bool isImplicitRefCursor)
        {
            // The indexer throws KeyNotFoundException for an unknown id. Both callers pass only
            // ids they have checked against QueryResults.
            QueryResult result = query.QueryResults[resultId];
            return m_commManager.SendEventToChannelAsync(ScriptExecutionDataEvent.Event, new ScriptExecutionDataEventParams
            {
                OwnerUri = ownerUri,
                ExecutionId = query.ExecutionId,
                QueryId = query.QueryId,
                QueryResultId = resultId,
                BindVariableName = bindVariableName,
                IsImplicitRefCursor = isImplicitRefCursor,
                Columns = result.Columns,
                Rows = result.Rows,
                Text = result.GetText(),
                RequestMessageType = ScriptExecutionDataEvent.Event.EventedMethodName
            });
        }
    }
}
