/*
 * Runs one parsed statement of a script on an Oracle connection and records what to report about
 * it. ExecuteAsync maps the statement's QueryType to an execution kind, and ExecuteInternalAsync
 * gets or opens the connection and runs the command as a reader, a non-query, a stored-procedure
 * call or a DESCRIBE, filling QueryEventParams with the message type and text. Each result set
 * produced (the main reader, ref cursors from OUT parameters, implicit result sets, or the
 * describe text) is wrapped in a QueryResult and stored in QueryResults under a key.
 * SaveQueryResultAsync, CancelSaveOperation and Dispose later work through those keys. A warning
 * recorded through SetWarningMessage while the command runs replaces the success message.
 */
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Connection.Contracts;
using Oracle.Tools.Shared.DataModel;
using Oracle.Tools.Shared.DescribeCommand;
using Oracle.Tools.Shared.ManagedSqlPlus;
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus;
using OracleSQLPlusHelper = Oracle.Tools.Shared.ManagedSqlPlus.OracleSQLPlusHelper;
using static ZalraNia.Contract.ServerConfig;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Utilities;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// Passes itself to the provider's connection info-message handler in ExecuteInternalAsync,
    /// which is why it implements IOracleDbProviderNotify.
    /// </summary>
    public class Query : IOracleDbProviderNotify, IDisposable
    {
        private readonly string OwnerUri;
        /// <summary>
        /// Used only for With and RunCodeObject statements; all other kinds connect through
        /// OwnerUri.
        /// </summary>
        private readonly string ConnectionUri;
        public QueryInfo QueryInfo;
        /// <summary>
        /// Cancels running the statement, and through a registration also a DESCRIBE metadata
        /// lookup; when it is cancelled, any exception is reported as the cancel message.
        /// </summary>
        private CancellationToken QueryExecutionCancellationToken;
        /// <summary>
        /// Not used for execution here; it is only handed to each QueryResult created for this
        /// statement.
        /// </summary>
        private CancellationToken DataReadCancellationToken;
        /// <summary>
        /// Milliseconds per bind variable; UserInputTimeOut multiplies it by the bind variable
        /// count.
        /// </summary>
        private const int BindVariableTimeout = 30000; // 30s

        /// <summary>
        /// Output Size for string and binary parameters on databases older than
        /// DB_12_MAXSTRING_VERSION, and the fetch limit when ReadDBParameters reads OUT values.
        /// </summary>
        internal const int MaxFetchSize = 4000;

        /// <summary>
        /// Stays -1 until a command is built, then holds the command's LOB fetch size as read back
        /// from the provider; every QueryResult created from that command receives it.
        /// </summary>
        private int m_initialLOBFetchSize = -1;

        /// <summary>
        /// When not blank after the command runs, replaces the success message and the reader is
        /// dropped; for Begin_Declare statements it also marks the run as an error and has the
        /// object's compile errors appended.
        /// </summary>
        public string WarningMessge { get; set; } = string.Empty;

        public int SubstitutionVariableTimeOut { get; internal set; } = 2 * 60000; // 2 Min

        public Query(string ownerUri, string connectionUri, string executionId, string queryId,
            QueryInfo queryInfo, CancellationToken queryCancellationToken, CancellationToken dataCancellationToken)
        {
            this.OwnerUri = ownerUri;
            this.ConnectionUri = connectionUri;
            this.ExecutionId = executionId;
            this.QueryId = queryId;
            this.QueryInfo = queryInfo;
            this.QueryExecutionCancellationToken = queryCancellationToken;
            this.DataReadCancellationToken = dataCancellationToken;
            // Created up front so the execution path and GetParamOutputValue can add results under
            // their keys without null checks.
            this.QueryResults = new ConcurrentDictionary<string, QueryResult>();
        }

        public ConcurrentDictionary<string, QueryResult> QueryResults { get; set; }

        public string ExecutionId { get; set; }

        public string QueryId { get; set; }

        /// <summary>
        /// Set after a query, non-query or code-object command finishes, even with a warning, or
        /// after a DESCRIBE succeeds; never set when the connection is missing or an exception is
        /// caught.
        /// </summary>
        public bool HasExecuted { get; set; }

        /// <summary>
        /// Rebuilt at the start of each execution; callers read the message type and text to report
        /// from it.
        /// </summary>
        public ScriptExecutionMessageEventParams QueryEventParams { get; set; }

        /// <summary>
        /// Returns false only when no open connection could be had, which tells the caller to stop
        /// running later statements. SQLPlus statements do nothing here and return true, and an
        /// unknown type records an InvalidQuery error but still returns true.
        /// </summary>
        public async Task<bool> ExecuteAsync()
        {
            bool continueExecutingQueries = true;
            switch (this.QueryInfo.QueryType)
            {
                case QueryType.Query:
                case QueryType.RefCursor:
                case QueryType.Select_For_Update:
                case QueryType.Dml_Returning:
                case QueryType.Begin_Declare:
                case QueryType.Other:
                case QueryType.With:
                    // All of these types run through a data reader; whether that reader is kept as
                    // a result set is decided later by the statement's QueryType.
                    continueExecutingQueries = await ExecuteInternalAsync(QueryExecutionType.Query);
                    break;

                case QueryType.NonQuery:
                    continueExecutingQueries = await ExecuteInternalAsync(QueryExecutionType.NonQuery);
                    break;

                case QueryType.RunCodeObject:
                    continueExecutingQueries = await ExecuteInternalAsync(QueryExecutionType.CodeObject);
                    break;

                case QueryType.Desc:
                    continueExecutingQueries = await ExecuteInternalAsync(QueryExecutionType.Desc);
                    break;

                case QueryType.SQLPlus:
                    break;

                default:
                    QueryEventParams = new ScriptExecutionMessageEventParams()
                    {
                        OwnerUri = this.OwnerUri,
                        ExecutionId = this.ExecutionId,
                        QueryId = this.QueryId,
                        SqlQuery = this.QueryInfo.QueryString,
                        MessageType = ScriptExecutionMessageType.Error,
                        Message = LocalizedResources.InvalidQuery,
                        QueryType = this.QueryInfo.QueryType,
                        MessageId = Guid.NewGuid().ToString()
                    };
                    break;
            }
            return continueExecutingQueries;
        }

        /// <summary>
        /// Exceptions raised while running are caught and reported as the statement's error, and
        /// the method still returns true; only a missing or closed connection returns false.
        /// </summary>
        private async Task<bool> ExecuteInternalAsync(QueryExecutionType queryType)
        {
            bool continueExecutingQueries = true;
            bool hasPlSqlErrors = false;
            try
            {
                QueryEventParams = new ScriptExecutionMessageEventParams()
                {
                    OwnerUri = this.OwnerUri,
                    ExecutionId = this.ExecutionId,
                    QueryId = this.QueryId,
                    SqlQuery = this.QueryInfo.QueryString,
                    QueryType = this.QueryInfo.QueryType,
                    MessageId = Guid.NewGuid().ToString()
                };

                string connectionURI = string.Empty;

                if (this.QueryInfo.QueryType == QueryType.With ||
                    this.QueryInfo.QueryType == QueryType.RunCodeObject)
                {
                    connectionURI = ConnectionUri;
                }
                else
                {
                    connectionURI = OwnerUri;
                }

                DbConnection connection = null;
                // A failure to connect is only logged; the null connection then falls through to
                // the ConnectionDoesNotExist error below.
                try
                {
                    connection = await LanguageServerHost.Instance.ServiceRegistry.GetService<ConnectionServiceProvider>().GetOrOpenConnectionAsync
                    (connectionURI, "Default");
                }
                catch (Exception connectEx)
                {
                    Logger.Log(string.Format("Exception on gettting connection for URI {0}", OwnerUri), "ExecuteInternalAsync");

                    Logger.Log(connectEx, "ExecuteInternalAsync");
                }

                if (connection != null && connection.State == ConnectionState.Open)
                {
                    string message = LocalizedResources.CompletedSuccessfully;
                    var provider = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);
                    // Registers this instance with the connection so the provider can deliver the
                    // connection's info messages to it.
                    provider.SetDbProviderConnectionInfoMessageHandler(connection, this);
                    if (queryType == QueryExecutionType.Query ||
                        queryType == QueryExecutionType.NonQuery ||
                        queryType == QueryExecutionType.CodeObject)
                    {
                        DbDataReader dataReader = null;
                        using (var command = connection.CreateCommand())
                        {
                            provider.SetDbProviderCommandInitialLOBFetchSize(command, LanguageServerSettings.OracleLangServerSettingValues.QueryExecutionSettings.MaxFetchSize);

#pragma warning disable 618

                            provider.SetDbProviderCommandInitialLongFetchSize(command, LanguageServerSettings.OracleLangServerSettingValues.QueryExecutionSettings.MaxFetchSize);

#pragma warning restore 618

                            command.CommandText = QueryInfo.QueryString;

                            // Read back after setting, so each QueryResult built from this command
                            // gets the value the command actually holds.
                            m_initialLOBFetchSize = provider.GetDbProviderCommandInitialLOBFetchSize(command);

                            var connectionAdapter = new ConnectionAdapter(provider);

                            if (queryType == QueryExecutionType.Query)
                            {
                                // Only the Query kind yields a reader; non-query and code-object
                                // runs leave dataReader null, and that null decides which message
                                // branch is taken below.
                                dataReader = await connectionAdapter.ExecuteQueryAdapterAsync(command, QueryExecutionCancellationToken);
                            }
                            else
                            {
                                try
                                {
                                    // DBMS_OUTPUT is turned on (passing 32767) before non-query
                                    // and code-object runs so GetDBMSOutMessage can collect lines
                                    // afterwards; if this fails it is logged and the run goes on
                                    // without console output.
                                    CodeObjectUtilities.EnableDBMSOuts(connection, provider, 32767);
                                }
                                catch (Exception dbmsException)
                                {
                                    Logger.Log(dbmsException, "ExecuteInternalAsync");
                                }

                                if (queryType == QueryExecutionType.CodeObject)
                                {
                                    // Code objects run as stored procedures with parameters bound
                                    // by name, so the order in which SetDBParameters adds them
                                    // does not decide which argument each value fills.
                                    command.CommandType = CommandType.StoredProcedure;
                                    provider.SetDbProviderCommandBindByName(command, true);
                                    SetDBParameters(QueryInfo, command, connection);
                                }

                                await connectionAdapter.ExecuteNonQueryAdapterAsync(command, QueryExecutionCancellationToken);
                                if (queryType == QueryExecutionType.CodeObject)
                                {
                                    // Must follow execution: copies OUT, IN/OUT and return values
                                    // back into QueryInfo.BindVariables and registers any returned
                                    // ref cursor as a QueryResult.
                                    ReadDBParameters(QueryInfo, command, connection);

                                    // Implicit result sets returned by the procedure are each
                                    // stored under a new GUID and exposed as an OUT REF CURSOR
                                    // bind variable whose Value is that GUID; names use
                                    // ImplicitResultSetName, a space and a counter starting at 1,
                                    // so the second cursor ends in " 2".
                                    List<Object> refCursors = provider.GetDbProviderImplicitRefCursors(command);
                                    if (refCursors != null)
                                    {
                                        int count = 1;
                                        foreach (object cursor in refCursors)
                                        {
                                            StringBuilder sb = new StringBuilder();
                                            sb.Append(OracleSQLPlusConstants.ImplicitResultSetName);
                                            sb.Append(" ");
                                            sb.Append(count++);

                                            string refCursorUID = Guid.NewGuid().ToString();
                                            DbDataReader cursorReader = provider.GetDataReaderFromRefCursor(cursor);

                                            string bindVariableName = sb.ToString();
                                            QueryResults[refCursorUID] = new QueryResult(
                                                cursorReader, this.QueryExecutionCancellationToken, this.DataReadCancellationToken,
                                                this.QueryInfo, m_initialLOBFetchSize, bindVariableName, provider, "<NULL>");

                                            BindVariable variable = new BindVariable()
                                            {
                                                Name = sb.ToString(),
                                                Direction = "OUT",
                                                DataType = "REF CURSOR",
                                                Value = refCursorUID
                                            };

                                            variable.IsImplicitRefCursor = true;

                                            QueryInfo.BindVariables.Add(bindVariableName, variable);
                                        }
                                    }
                                }
                            }
                        }

                        // Any warning wins over the count and DBMS_OUTPUT branches below, and the
                        // reader, if one exists, is disposed without being stored as a result.
                        if (!string.IsNullOrWhiteSpace(WarningMessge))
                        {
                            message = WarningMessge;
                            // The warning is treated as compile errors of the object created. The
                            // object is found by trying the Java source or resource parser, then
                            // CREATE, then ALTER, falling back to three empty strings, and the
                            // database's error text for it is appended to the message.
                            if (this.QueryInfo.QueryType == QueryType.Begin_Declare)
                            {
                                string sourceType = null;
                                string sourceOwner = null;
                                string sourceName = null;

                                hasPlSqlErrors = true;

                                Tuple<string, string, string> tupleResults = null;
                                tupleResults = OracleSQLPlusScriptParser.ParseJavaSourceOrResource(QueryInfo.QueryString.Trim());
                                sourceName = tupleResults.Item3;
                                if (string.IsNullOrEmpty(sourceName))
                                {
                                    tupleResults = OracleSQLPlusHelper.ParseCreate(this.QueryInfo.QueryString.Trim());
                                    sourceName = tupleResults.Item3;

                                    if (string.IsNullOrEmpty(sourceName))
                                    {
                                        tupleResults = OracleSQLPlusHelper.ParseAlter(this.QueryInfo.QueryString.Trim());
                                        sourceName = tupleResults.Item3;

                                        if (string.IsNullOrEmpty(sourceName))
                                        {
                                            tupleResults = new Tuple<string, string, string>(string.Empty, string.Empty, string.Empty);
                                        }
                                    }
                                }

                                sourceType = tupleResults.Item1;
                                sourceOwner = tupleResults.Item2;
                                sourceName = tupleResults.Item3;

                                // An object named without an owner is looked up under the current
                                // user of OwnerUri.
                                if (string.IsNullOrEmpty(sourceOwner))
                                {
                                    sourceOwner = LanguageServerHost.Instance.ServiceRegistry.GetService<ConnectionServiceProvider>().GetCurrentUser(OwnerUri);
                                }

                                sourceOwner = OracleSQLPlusHelper.PreProcessName(sourceOwner);
                                sourceName = OracleSQLPlusHelper.PreProcessName(sourceName);
                                // Names are normalized and tabs turned into spaces before the
                                // lookup, and the type is upper-cased.
                                sourceType = OracleSQLPlusHelper.ReplaceTabWithSpace(sourceType).ToUpper();
                                sourceOwner = OracleSQLPlusHelper.ReplaceTabWithSpace(sourceOwner);
                                sourceName = OracleSQLPlusHelper.ReplaceTabWithSpace(sourceName);

                                Tuple<string, List<Diagnostic>> diagList = Utils.FetchSourceTypeErrorText(connection, provider, sourceName, sourceType, sourceOwner);
                                message = message + "\r\n" + diagList.Item1;
                            }
                            dataReader?.Dispose();
                        }
                        else if (QueryInfo.QueryType != QueryType.Query && QueryInfo.QueryType != QueryType.With)
                        {
                            if (dataReader != null)
                            {
                                int recordsAffected = dataReader.RecordsAffected;
                                if (recordsAffected != -1)
                                {
                                    message = string.Format(LocalizedResources.RowsAffected, recordsAffected);
                                }
                                dataReader.Dispose();
                            }
                            else if (QueryInfo.QueryType == QueryType.Begin_Declare || QueryInfo.QueryType == QueryType.NonQuery || QueryInfo.QueryType == QueryType.RunCodeObject)
                            {
                                if (QueryInfo.QueryType == QueryType.Begin_Declare || QueryInfo.QueryType == QueryType.NonQuery)
                                {
                                    message = LocalizedResources.PLSQLCompleted;
                                }
                                else
                                {
                                    message = string.Empty;
                                }

                                string dbmsMessage = GetDBMSOutMessage(connection, provider);

                                if (!string.IsNullOrEmpty(dbmsMessage))
                                {
                                    message = message + "\r\n" + dbmsMessage;
                                }
                            }
                        }
                        else
                        {
                            // The main result set of a Query or With statement is kept open under
                            // the fixed EMPTYGUID key, so it is the only result in that slot.
                            QueryResults[OracleSQLPlusConstants.EMPTYGUID] = new QueryResult(
                                dataReader, this.QueryExecutionCancellationToken, this.DataReadCancellationToken,
                                this.QueryInfo, m_initialLOBFetchSize, string.Empty, provider, "<NULL>");
                        }

                        // Only the Begin_Declare warning path sets hasPlSqlErrors; every other
                        // warning is reported as an ordinary message.
                        this.QueryEventParams.MessageType = hasPlSqlErrors ? ScriptExecutionMessageType.Error : ScriptExecutionMessageType.Message;
                        this.QueryEventParams.Message = message;

                        HasExecuted = true;
                    }
                    else if (queryType == QueryExecutionType.Desc)
                    {
                        // The DESCRIBE path sets its own message, result and HasExecuted inside
                        // ExecuteDescribeCommandAsync.
                        await ExecuteDescribeCommandAsync(connection, provider);
                    }
                }
                else
                {
                    this.QueryEventParams.MessageType = ScriptExecutionMessageType.Error;
                    this.QueryEventParams.Message = string.Format(LocalizedResources.ConnectionDoesNotExist, connectionURI);
                    // Returning false here makes ExecuteAsync tell the caller to stop the rest of
                    // the script.
                    continueExecutingQueries = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "ExecuteInternalAsync");
                this.QueryEventParams.MessageType = ScriptExecutionMessageType.Error;
                this.QueryEventParams.Message = ex.Message;

                // When the query token was cancelled, whatever exception arrived is shown as the
                // cancel message instead of its own text.
                if (QueryExecutionCancellationToken.IsCancellationRequested)
                {
                    this.QueryEventParams.Message = LocalizedResources.CurrentOperationCancelled;
                }
                else
                {
                    this.QueryEventParams.Message = ex.Message;
                }
            }
            return continueExecutingQueries;
        }

        /// <summary>
        /// Wraps the collected DBMS_OUTPUT lines between a ConsoleOutBegin line and a ConsoleOutEnd
        /// line, so two output lines give four lines of text. It returns an empty string when
        /// nothing was read or reading failed, and the failure is only logged.
        /// </summary>
        private string GetDBMSOutMessage(DbConnection conn, DbProvider provider)
        {
            string message = string.Empty;
            ArrayList dbmsOuts = new ArrayList();
            try
            {
                CodeObjectUtilities.GetDBMSOuts(conn, provider, dbmsOuts);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, "GetDBMSOutMessage");
            }

            if (dbmsOuts.Count > 0)
            {
                StringBuilder sqlBuilder = new StringBuilder();
                sqlBuilder.AppendLine(LocalizedResources.ConsoleOutBegin);
                foreach (string line in dbmsOuts)
                {
                    sqlBuilder.AppendLine(line);
                }
                sqlBuilder.AppendLine(LocalizedResources.ConsoleOutEnd);
                message = sqlBuilder.ToString();
            }
            return message;
        }

        public void SetWarningMessage(string msg)
        {
            this.WarningMessge = msg;
        }

        #region Desc Command code

        /// <summary>
        /// True when any bind variable has direction IN or IN/OUT, compared case-insensitively;
        /// OUT-only variables and an empty or null collection give false.
        /// </summary>
        public bool IsUserInputNeeded
        {
            get
            {
                if (QueryInfo.BindVariables != null && QueryInfo.BindVariables.Count > 0)
                {
                    var p = from kp in QueryInfo.BindVariables.Values where kp.Direction.Equals("IN", StringComparison.OrdinalIgnoreCase) || kp.Direction.Equals("IN/OUT", StringComparison.OrdinalIgnoreCase) select kp;
                    return p.Any<BindVariable>();
                }
                return false;
            }
        }

        private DescribeData DescribeResult { get; set; }

        /// <summary>
        /// Zero when no input is needed; otherwise 30 s for each bind variable of any direction, so
        /// one IN and two OUT variables give 90000 ms.
        /// </summary>
        public int UserInputTimeOut => !IsUserInputNeeded ? 0 : BindVariableTimeout * QueryInfo.BindVariables.Count;

        /// <summary>
        /// Completes synchronously, since the only await is on a finished task. It checks the DESC
        /// text, fetches the object's metadata as HTML and, on success, stores it as a one-row,
        /// one-column result under EMPTYGUID. A cyclic synonym, an INVALID code or a set
        /// requiresWorking flag are reported as errors instead, and with requiresWorking the
        /// metadata text itself is the error message.
        /// </summary>
        private async Task ExecuteDescribeCommandAsync(DbConnection connection, DbProvider dbProvider)
        {
            await Task.FromResult(0);

            string descCommand = QueryInfo.QueryString.Trim();
            bool isPublicSynonym = false;
            bool describeGrants = true;
            string objName = string.Empty;
            string schemaNameOnly = string.Empty;
            string errorMessage = string.Empty;
            string code = string.Empty;
            bool cyclicOn = false;
            bool requiresWorking = false;
            string invalidSchemaName;
            string invalidObjectName;

            if (OracleObjectMetaData.CheckValidityOfDescCommand(descCommand, out schemaNameOnly, out objName, out invalidSchemaName, out invalidObjectName))
            {
                // A schema returned by the validity check marks the object as a public synonym and
                // skips describing grants; otherwise the current user of OwnerUri is taken as the
                // schema.
                if (!string.IsNullOrEmpty(schemaNameOnly))
                {
                    isPublicSynonym = true;
                    describeGrants = false; //Not Required
                }
                else
                {
                    schemaNameOnly = LanguageServerHost.Instance.ServiceRegistry.GetService<ConnectionServiceProvider>().GetCurrentUser(OwnerUri);
                }

                var dbVersion = UtilsBase.GetDBVersion(connection.ServerVersion);

                OracleObjectMetaData objectMetaData = new OracleObjectMetaData(dbProvider, dbVersion, schemaNameOnly,
                    false, 1, 1, false, false, -1, false, "");
                DescribeResult = new DescribeData()
                {
                    Schema = schemaNameOnly
                };

                // Cancelling the query token after this point also cancels the metadata lookup
                // that follows.
                QueryExecutionCancellationToken.Register(() => objectMetaData?.Cancel());
                DescribeResult.Result = objectMetaData.GetObjectMetaData(
                    connection,
                    objName,
                    schemaNameOnly,
                    true,
                    describeGrants,
                    isPublicSynonym,
                    ref code,
                    ref errorMessage,
                    ref cyclicOn,
                    ref requiresWorking,
                    DescribeOutput.HTML
                    ).GetResult();

                DescribeResult.Name = objName;

                if (cyclicOn)
                {
                    QueryEventParams.MessageType = ScriptExecutionMessageType.Error;
                    QueryEventParams.Message = string.Format(LocalizedResources.CyclicSynonym, objName);
                }
                else if (string.Equals(code.ToUpper(), "INVALID"))
                {
                    QueryEventParams.MessageType = ScriptExecutionMessageType.Error;
                    QueryEventParams.Message = LocalizedResources.ErrObjInvalid;
                }
                else if (requiresWorking)
                {
                    QueryEventParams.MessageType = ScriptExecutionMessageType.Error;
                    QueryEventParams.Message = DescribeResult.Result;
                }
                else
                {
                    QueryEventParams.MessageType = ScriptExecutionMessageType.Message;
                    QueryEventParams.Message = LocalizedResources.CompletedSuccessfully;
                    HasExecuted = true;

                    // The HTML text goes into a single-cell DataTable so it reaches the client
                    // through the same QueryResult path as query rows, and GetColumnName supplies
                    // the column header.
                    DataTable dt = new DataTable();
                    string columnName = GetColumnName();
                    dt.Columns.Add(columnName);
                    DataRow dr = dt.NewRow();
                    dr[columnName] = DescribeResult.Result;
                    dt.Rows.Add(dr);
                    dt.AcceptChanges();
                    System.Data.Common.DbDataReader reader = dt.CreateDataReader();

                    // Passes -1 as the LOB fetch size because the one column holds plain text.
                    QueryResults[OracleSQLPlusConstants.EMPTYGUID] = new QueryResult(
                       reader, this.QueryExecutionCancellationToken, this.DataReadCancellationToken,
                        this.QueryInfo, -1 /*desc doesn't return a column of lob type*/, string.Empty, dbProvider, "<NULL>");
                }
            }
            else
            {
                // On invalid DESC text, invalidObjectName as filled by the check is shown as the
                // error text.
                QueryEventParams.MessageType = ScriptExecutionMessageType.Error;
                QueryEventParams.Message = invalidObjectName;
            }
        }

        /// <summary>
        /// Builds "Desc", a space, then the schema and a dot when a schema is set, then the name;
        /// schema HR and object EMP give "Desc HR.EMP".
        /// </summary>
        private string GetColumnName()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Desc");
            sb.Append(" ");
            if (!string.IsNullOrEmpty(DescribeResult.Schema))
            {
                sb.Append(DescribeResult.Schema);
                sb.Append(".");
            }
            sb.Append(DescribeResult.Name);
            return sb.ToString();
        }

        #endregion "Desc command"

        #region SaveQuery and Transaction Management code

        /// <summary>
        /// Does nothing when no result is stored under the requested id.
        /// </summary>
        public async Task SaveQueryResultAsync(SaveQueryResultRequestParams requestParams)
        {
            if (QueryResults.TryGetValue(requestParams.QueryResultId, out QueryResult query))
            {
                await query.SaveDataToFile(requestParams);
            }
        }

        /// <summary>
        /// Does nothing when the id is unknown.
        /// </summary>
        internal void CancelSaveOperation(string queryResultId)
        {
            if (QueryResults.TryGetValue(queryResultId, out QueryResult query))
            {
                query?.CancelSaveOperation();
            }
        }

        #endregion "SaveQuery and Transaction Management code"

        #region CodeObject related code

        /// <summary>
        /// Skips input-only parameters. Each other parameter's value goes to the bind variable
        /// matching its trimmed name, or, when none matches, to a "ReturnValue" variable whose
        /// direction is ReturnValue. That variable's PL/SQL type is parsed from its DataType
        /// string, and Enum.Parse throws if the string names no PLSQLType.
        /// </summary>
        private void ReadDBParameters(QueryInfo command, DbCommand dbCommand, DbConnection conn)
        {
            foreach (DbParameter orclparam in dbCommand.Parameters)
            {
                if (orclparam.Direction == ParameterDirection.Input)
                {
                    continue;
                }

                string bindVaribleToSet = UtilsBase.TrimIdentifier(orclparam.ParameterName);

                if (command.BindVariables.ContainsKey(bindVaribleToSet))
                {
                    PLSQLType paramType = command.BindVariables[bindVaribleToSet].PLSQLDataType;
                    command.BindVariables[bindVaribleToSet].Value = GetParamOutputValue(paramType, orclparam, conn, MaxFetchSize, -1);
                }
                else if (command.BindVariables.ContainsKey("\"ReturnValue\""))
                {
                    if (command.BindVariables["\"ReturnValue\""].Parameter.DbDirection == ParameterDirection.ReturnValue)
                    {
                        PLSQLType paramType = (PLSQLType)Enum.Parse(typeof(PLSQLType), command.BindVariables["\"ReturnValue\""].DataType);
                        command.BindVariables["\"ReturnValue\""].Value =
                            GetParamOutputValue(paramType, orclparam, conn, MaxFetchSize, -1);
                    }
                }
            }
        }

        /// <summary>
        /// Input parameters return their raw value unconverted. A non-DBNull ref-cursor parameter
        /// whose runtime type is named OracleRefCursor is opened as a reader and stored in
        /// QueryResults under a new GUID; any other output is read through the provider. Either
        /// value is then passed through ConvertToValueFromOracleType with maxFetchSize and
        /// lobOffset.
        /// </summary>
        internal object GetParamOutputValue(PLSQLType paramType, DbParameter orclparam, DbConnection conn, int maxFetchSize, int lobOffset)
        {
            object val = null;

            var idbProvider = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);

            if (orclparam.Direction == ParameterDirection.Input)
            {
                val = orclparam.Value;
                return val;
            }
            else
            {
                if ((paramType == PLSQLType.PLSQL_REFCURSOR || paramType == PLSQLType.STANDARD_REF)
                    && orclparam.Value != System.DBNull.Value && orclparam.Value.GetType().Name.Equals("OracleRefCursor"))
                {
                    DbDataReader dbDataReader = idbProvider.GetDataReaderFromRefCursor(orclparam.Value);
                    val = dbDataReader;
                    if (dbDataReader != null)
                    {
                        string readerUID = Guid.NewGuid().ToString();
                        QueryResults[readerUID] = new QueryResult(
                            dbDataReader, this.QueryExecutionCancellationToken, this.DataReadCancellationToken,
                            this.QueryInfo, m_initialLOBFetchSize, orclparam.ParameterName, idbProvider, "<NULL>");
                        // The caller gets the GUID key, not the reader, so the cursor's rows are
                        // fetched later through QueryResults; if no reader came back the value
                        // stays null.
                        val = readerUID;
                    }
                }
                else
                {
                    val = idbProvider.GetValueFromODPParam(paramType, orclparam);
                }
            }

            return idbProvider.ConvertToValueFromOracleType(val, maxFetchSize, lobOffset, OracleBFileFetchMode.OnlyIfExists, true);
        }

        #endregion "CodeObject related code"

        /// <summary>
        /// Adds the return-value parameter first when the code object has one, then one parameter
        /// per bind variable, skipping the return value and variables marked
        /// UseDefaultValueForBinding. Each parameter is sized and converted by
        /// SetOracleParamSizeAndValue before it is added.
        /// </summary>
        private static void SetDBParameters(QueryInfo command, DbCommand dbCommand, DbConnection conn)
        {
            Oracle.Management.Omo.DatabaseVersion dbVersion = UtilsBase.GetDBVersion(conn.ServerVersion);
            var idbProvider = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);
            if (command.HasReturnValue)
            {
                BindVariable returnVariable = command.GetReturnValueParameter();
                DbParameter bindParameter = idbProvider.GetODPParamFromOmoParam(returnVariable.Parameter); // get a copy of orclparameter
                bindParameter.ParameterName = UtilsBase.FormatIdentifier(returnVariable.Name); // Ensure that the identifier
                bindParameter.Direction = ParameterDirection.ReturnValue;
                SetOracleParamSizeAndValue(bindParameter, conn, dbVersion);
                dbCommand.Parameters.Add(bindParameter);
            }

            foreach (BindVariable v in command.BindVariables.Values)
            {
                if (v.Parameter.IsReturnValue || v.UseDefaultValueForBinding)
                {
                    continue;
                }

                BindVariable variable = v;

                DbParameter bindParameter = idbProvider.GetODPParamFromOmoParam(variable.Parameter); // get a copy of orclparameter
                bindParameter.ParameterName = UtilsBase.FormatIdentifier(variable.Name); // Ensure that the identifier
                                                                                         // is of the format
                                                                                         // "<identifier-name>"
                bindParameter.Direction = v.Parameter.DbDirection;
                bindParameter.Value = variable.Value;
                // UseNullValueForBinding overrides any entered value with DBNull.
                if (variable.UseNullValueForBinding)
                {
                    bindParameter.Value = System.DBNull.Value;
                }
                SetOracleParamSizeAndValue(bindParameter, conn, dbVersion);
                dbCommand.Parameters.Add(bindParameter);
            }
        }

        /// <summary>
        /// Output, InputOutput and ReturnValue string or binary parameters get a Size of
        /// MaxFetchSize (4000) before DB_12_MAXSTRING_VERSION and 32767 from that version on;
        /// input-only parameters keep their size.
        /// </summary>
        public static void SetOracleParamSizeAndValue(DbParameter orclParam, DbConnection conn, Oracle.Management.Omo.DatabaseVersion dbVersion)
        {
            // Set size for bind variables of string and binary types
            if (orclParam.Direction == ParameterDirection.Output || orclParam.Direction == ParameterDirection.InputOutput || orclParam.Direction == ParameterDirection.ReturnValue)
            {
                if (orclParam.DbType == DbType.AnsiString || orclParam.DbType == DbType.AnsiStringFixedLength
                    || orclParam.DbType == DbType.String || orclParam.DbType == DbType.StringFixedLength
                    || orclParam.DbType == DbType.Binary)
                {
                    if (dbVersion < DatabaseVersionUtils.DB_12_MAXSTRING_VERSION)
                    {
                        orclParam.Size = MaxFetchSize;
                    }
                    else
                    {
                        orclParam.Size = 32767;
                    }
                }
            }

            if (orclParam.Direction == ParameterDirection.Input || orclParam.Direction == ParameterDirection.InputOutput)
            {
                var idbProvider = ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);
                string dbTypeString = idbProvider.GetParameterProviderDbTypeName(orclParam);
                // Blob and Raw input values arrive as hex text and are converted two characters
                // per byte, so "0AFF" becomes the bytes 10 and 255. An odd trailing character is
                // dropped, and non-hex text makes byte.Parse throw FormatException.
                if (dbTypeString.Equals("Blob") || dbTypeString.Equals("Raw"))
                {
                    if (orclParam.Value != System.DBNull.Value)
                    {
                        string hexString = orclParam.Value.ToString();
                        byte[] rawValueByteArray = new byte[hexString.Length / 2];
                        for (int i = 0; i < rawValueByteArray.Length; i++)
                        {
                            string hexSubstring = hexString.Substring(i * 2, 2);
                            rawValueByteArray[i] = byte.Parse(hexSubstring, System.Globalization.NumberStyles.HexNumber);
                        }
                        orclParam.Value = rawValueByteArray;
                    }
                }
            }
        }

        public override string ToString()
        {
            return this.QueryInfo.QueryString;
        }

        #region IDisposable Implementation

        private bool disposed;

        /// <summary>
        /// Disposes every stored QueryResult and empties the dictionary once; later calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false only the flag is set, since the results are managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (QueryResults != null)
                    {
                        foreach (var queryResult in QueryResults.Values)
                        {
                            queryResult?.Dispose();
                        }
                    }
                    QueryResults?.Clear();
                }
                disposed = true;
            }
        }

        #endregion IDisposable Implementation
    }

    #region DescribeCommand

    /// <summary>
    /// Holds the schema, object name and HTML text of the last DESCRIBE; GetColumnName reads Schema
    /// and Name to label the result column.
    /// </summary>
    internal class DescribeData
    {
        public string Name { get; set; }

        public string Schema { get; set; }

        public string Result { get; set; }
    }

    #endregion DescribeCommand
}
