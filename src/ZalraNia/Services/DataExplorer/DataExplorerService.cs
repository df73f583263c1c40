/*
 * Serves the data explorer's requests against a connected Oracle database. Initialize registers
 * one handler per request or event, and each request handler wraps its work in
 * Requests.AnswerAsync with a fallback response built from the exception. Object lists and column
 * lists come from the connection's DataModelConnection, used under its lock. Source, properties,
 * describe, save and primary-key lookups go through an open DbConnection from GetConnectionAsync,
 * locked for the span of the database calls. Saving compares the modified time that fetch source
 * handed out, both sides in the "s" format, against the database before it compiles, then
 * publishes the compiler diagnostics for the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using Oracle.Tools.Shared.DescribeCommand;
using Oracle.Tools.Shared.QueryContainer;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.ServerEventHandler;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Services.ConnectionManager.Contracts;
using ZalraNia.Services.DataExplorer.Contracts;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.Workspace;
using ZalraNia.Utilities;

namespace ZalraNia.Services.DataExplorer
{
    /// <summary>
    /// Browses the objects of the connected databases: lists them through the data model of the connection, fetches and
    /// compiles the source of code objects, describes objects and generates statements for tables and views
    /// </summary>
    partial class DataExplorerService : IHostedService
    {
        // LAST_DDL_TIME as fetchSource hands it out and saveToDatabase compares it
        private const string ModifiedDateTimeFormat = "s";

        // ORA-24344: success with compilation error
        private const int SuccessWithCompilationError = 24344;

        /// <summary>
        /// Set by Initialize and used to push diagnostics, script messages and data to the editor;
        /// handlers that send events rely on Initialize having run first.
        /// </summary>
        private ICommunicationManager m_commManager;

        /// <summary>
        /// The storage folder of the editor's extension, as dataExplorer/initialized gave it
        /// </summary>
        internal string StorageDirectory { get; private set; }

        /// <summary>
        /// Looked up in the service registry on every access rather than cached, so each call sees
        /// the registry as it is at that moment.
        /// </summary>
        private static ConnectionServiceProvider ConnectionService => LanguageServerHost.Instance.ServiceRegistry.GetService<ConnectionServiceProvider>();

        /// <summary>
        /// The managed provider, passed to every metadata and adapter call here; Compile also uses
        /// it to read the error number of a failed statement.
        /// </summary>
        private static DbProvider Provider => ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed);

        public override void Initialize(ICommunicationManager commManager)
        {
            // Stored before any handler is registered, so a request cannot reach a handler while
            // the field is still null.
            m_commManager = commManager;
            commManager.AddRequestHandler(DataExplorerGetObjectsRequest.Type, HandleGetObjectsRequestAsync, true);
            commManager.AddRequestHandler(DataExplorerFetchSourceRequest.Type, HandleFetchSourceRequestAsync, true);
            commManager.AddRequestHandler(DataExplorerFetchBasicObjectPropertiesRequest.Type, HandleFetchBasicObjectPropertiesRequestAsync, true);
            commManager.AddRequestHandler(DataExplorerSaveToDatabaseRequest.Type, HandleSaveToDatabaseRequestAsync, true);
            commManager.AddRequestHandler(DataExplorerDescribeObjectRequest.Type, HandleDescribeObjectRequestAsync, true);
            commManager.AddRequestHandler(DataExplorerGenerateStatementRequest.Type, HandleGenerateStatementRequestAsync, true);
            commManager.AddRequestHandler(RunCodeObjectRequest.Type, HandleRunCodeObjectRequestAsync, true);
            commManager.AddRequestHandler(DataExplorerShowObjectDataRequest.Type, HandleShowObjectDataRequestAsync, true);
            // The events have no response; their handlers only record the storage folder or log.
            commManager.AddEventListenerHandler(DataExplorerInitializedEvent.Type, HandleInitializedEventAsync, true);
            commManager.AddEventListenerHandler(DataExplorerEditorOpenedEvent.Type, HandleEditorOpenedEventAsync, true);
        }

        /// <summary>
        /// Lists the objects of one DDEX type, filtered by the request's restrictions once they are
        /// converted from their JSON form.
        /// </summary>
        internal Task<DataExplorerGetObjectsResponse> HandleGetObjectsRequestAsync(IContext<DataExplorerGetObjectsResponse> context, DataExplorerGetObjectsRequestParams getObjectsParams)
        {
            Logger.Log("Processing get objects request");
            return Requests.AnswerAsync(context, () =>
            {
                // A URI with no data model connection throws, and AnswerAsync turns that into an
                // Error response carrying the not-connected message.
                DataModelConnection dataModel = ConnectionService.GetDataModelConnection(getObjectsParams.OwnerUri) ?? throw NotConnected(getObjectsParams.OwnerUri);
                // Null when the request has no restrictions; IncludeSchemas copes with that
                // through its null-conditional access.
                OracleDDEXRestriction[] restrictions = getObjectsParams.Restrictions?.Select(ToRestriction).ToArray();
                QueryResult objects;
                // The schema list and the fetch run under one lock, so code that also locks this
                // data model cannot change IncludedSchemas between them.
                lock (dataModel)
                {
                    IncludeSchemas(dataModel, getObjectsParams.OwnerUri, restrictions);
                    dataModel.GetObjects(getObjectsParams.Type, restrictions, null, true, out objects, out int count);
                    // A null result is answered as an unsupported operation, not as an empty list;
                    // an empty result still succeeds with no objects.
                    if (objects == null)
                    {
                        throw new NotSupportedException(LocalizedResources.OmoExceptionOperationNotSupported);
                    }
                    // Task.FromResult because the work under the lock is synchronous; each row
                    // becomes the explorer object of the requested type.
                    return Task.FromResult(new DataExplorerGetObjectsResponse
                    {
                        Objects = objects.Select(row => (object)DataExplorerObjects.Create(getObjectsParams.Type, row.Row)).ToArray(),
                        MessageType = DataExplorerGetObjectsMessageType.Success
                    });
                }
            }, ex => new DataExplorerGetObjectsResponse { MessageType = DataExplorerGetObjectsMessageType.Error, Message = ex.Message });
        }

        internal Task<DataExplorerFetchSourceResponse> HandleFetchSourceRequestAsync(IContext<DataExplorerFetchSourceResponse> context, DataExplorerFetchSourceRequestParams fetchParams)
        {
            Logger.Log("Processing fetch source request");
            // Shared by the not-found cases and the exception fallback, so every failure answer
            // has the same shape.
            Func<string, DataExplorerFetchSourceResponse> error = message => new DataExplorerFetchSourceResponse { MessageType = DataExplorerFetchMessageType.Error, Message = message };
            return Requests.AnswerAsync(context, async () =>
            {
                DbConnection connection = await GetConnectionAsync(fetchParams.OwnerUri);
                // Other handlers lock the same connection object, so the properties and source
                // queries here do not interleave with their commands.
                lock (connection)
                {
                    DBObjectBasicProps properties = DBObjectBasicProps.GetBasicPropertiesFromDB(fetchParams.ObjectType, fetchParams.ObjectName, fetchParams.SchemaName, connection, Provider);
                    // A missing object ends with an error before any source is read, so
                    // ModifiedDateTime is only sent for an object that exists.
                    if (!properties.ObjectExists)
                    {
                        return error(LocalizedResources.OmoExceptionObjectDoesnotExist);
                    }
                    string source = CodeObjectUtilities.GetSourceFromDB(fetchParams.ObjectType, fetchParams.ObjectName, fetchParams.SchemaName, connection, Provider,
                        ConnectionService.GetCurrentUser(fetchParams.OwnerUri));
                    // Empty source is answered with its own message, separate from the
                    // missing-object one.
                    if (string.IsNullOrEmpty(source))
                    {
                        return error(LocalizedResources.CodeObjNotExistOrInvalid);
                    }
                    // The prefix makes the stored source a runnable statement; the save handler
                    // compiles text of this form and checks the ModifiedDateTime sent here.
                    return new DataExplorerFetchSourceResponse
                    {
                        SourceText = "CREATE OR REPLACE " + source,
                        ModifiedDateTime = FormatModifiedDateTime(properties),
                        MessageType = DataExplorerFetchMessageType.Success
                    };
                }
            }, ex => error(ex.Message));
        }

        internal Task<DataExplorerFetchBasicObjectPropertiesResponse> HandleFetchBasicObjectPropertiesRequestAsync(IContext<DataExplorerFetchBasicObjectPropertiesResponse> context,
            DataExplorerFetchBasicObjectPropertiesParams propertiesParams)
        {
            Logger.Log("Processing fetch basic object properties request");
            // Any exception yields an empty response, with no object and no message.
            return Requests.AnswerAsync(context, async () =>
            {
                // OwnerUri comes first here, and ConnectionUri is used only when OwnerUri is null.
                DbConnection connection = await GetConnectionAsync(propertiesParams.OwnerUri ?? propertiesParams.ConnectionUri);
                lock (connection)
                {
                    var response = new DataExplorerFetchBasicObjectPropertiesResponse();
                    switch (propertiesParams.ObjectType)
                    {
                        case OracleDDEXObjectTypes.OraDDEX_User:
                        case OracleDDEXObjectTypes.OraDDEX_Schema:
                            // Users and schemas share one lookup by name alone; the request's
                            // schema name is not used.
                            response.Object = DBObjectBasicProps.GetBasicPropertiesForUserFromDB(propertiesParams.ObjectName, connection, Provider);
                            break;
                        case OracleDDEXObjectTypes.OraDDEX_PackageMethod:
                            // a method has the properties of its package
                            response.Object = DBObjectBasicProps.GetBasicPropertiesFromDB(OracleDDEXObjectTypes.OraDDEX_Package, propertiesParams.ParentName,
                                propertiesParams.SchemaName, connection, Provider);
                            break;
                        default:
                            // Every other type is looked up by its type, name and schema as given.
                            response.Object = DBObjectBasicProps.GetBasicPropertiesFromDB(propertiesParams.ObjectType, propertiesParams.ObjectName,
                                propertiesParams.SchemaName, connection, Provider);
                            break;
                    }
                    return response;
                }
            }, ex => new DataExplorerFetchBasicObjectPropertiesResponse());
        }

        /// <summary>
        /// Checks the file's text, optionally checks that the object is unchanged, compiles, then
        /// reports the compiler's diagnostics and the new modified time.
        /// </summary>
        internal Task<DataExplorerSaveToDatabaseResponse> HandleSaveToDatabaseRequestAsync(IContext<DataExplorerSaveToDatabaseResponse> context, DataExplorerSaveToDatabaseRequestParams saveParams)
        {
            Logger.Log("Processing save to database request");
            Func<string, DataExplorerSaveToDatabaseResponse> error = message => new DataExplorerSaveToDatabaseResponse { MessageType = DataExplorerSaveToDatabaseMessageType.Error, Message = message };
            return Requests.AnswerAsync(context, async () =>
            {
                DbConnection connection = await GetConnectionAsync(saveParams.OwnerUri);
                // Without FileUri the owner URI names the file, and the diagnostics are published
                // to whichever URI was used.
                string fileUri = saveParams.FileUri ?? saveParams.OwnerUri;
                // A file the workspace does not know gives null contents, which is answered as
                // file not found.
                string text = LanguageServerHost.Instance.ServiceRegistry.GetService<WorkspaceService>().Workspace.GetExistingFile(fileUri)?.Contents;
                if (text == null)
                {
                    return error(LocalizedResources.WorkSpaceFileNotFound);
                }
                // Text that CreatingSameObject rejects for the requested type, schema and name is
                // answered with an error, and nothing is compiled.
                if (!CodeObjectUtilities.CreatingSameObject(text, saveParams.ObjectType, saveParams.SchemaName, saveParams.ObjectName, ConnectionService.GetCurrentUser(saveParams.OwnerUri)))
                {
                    return error(LocalizedResources.CodeObjNotExistOrInvalid);
                }

                var response = new DataExplorerSaveToDatabaseResponse();
                Tuple<string, List<Diagnostic>> errors;
                lock (connection)
                {
                    // When the database's modified time differs from the one the editor holds, the
                    // response carries the new time with ObjectChanged, and nothing is compiled.
                    if (saveParams.CheckObjectState)
                    {
                        DBObjectBasicProps before = DBObjectBasicProps.GetBasicPropertiesFromDB(saveParams.ObjectType, saveParams.ObjectName, saveParams.SchemaName, connection, Provider);
                        // Both sides are brought to the "s" format, which drops fractional
                        // seconds; a missing object skips the check, so the save goes on and
                        // creates it.
                        if (before.ObjectExists && FormatModifiedDateTime(before) != FormatModifiedDateTime(saveParams.ModifiedDateTime))
                        {
                            response.MessageType = DataExplorerSaveToDatabaseMessageType.ObjectChanged;
                            response.ModifiedDateTime = FormatModifiedDateTime(before);
                            return response;
                        }
                    }
                    // Compile swallows only the compiled-with-errors failure, so the errors are
                    // read back from the database next, still under the same lock.
                    Compile(connection, text);
                    errors = Utils.FetchSourceTypeErrorText(connection, Provider, saveParams.ObjectName, saveParams.ObjectType, saveParams.SchemaName);
                    // Read after compiling, so the editor holds the new time for its next
                    // CheckObjectState comparison.
                    response.ModifiedDateTime = FormatModifiedDateTime(
                        DBObjectBasicProps.GetBasicPropertiesFromDB(saveParams.ObjectType, saveParams.ObjectName, saveParams.SchemaName, connection, Provider));
                }
                // Published even when the list is empty, which replaces any earlier diagnostics
                // for the file.
                await m_commManager.SendEventToChannelAsync(PublishDiagnosticEvent.Event, new PublishDiagnosticParameters { Uri = fileUri, Diagnostics = errors.Item2.ToArray() });
                // Only Error-severity diagnostics make it a compilation error; a save with just
                // warnings counts as a success.
                response.MessageType = errors.Item2.Any(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error)
                    ? DataExplorerSaveToDatabaseMessageType.CompilationError : DataExplorerSaveToDatabaseMessageType.Success;
                // The summary text of the errors is returned in both outcomes.
                response.Message = errors.Item1;
                return response;
            }, ex => error(ex.Message));
        }

        internal Task<DataExplorerDescribeObjectResponse> HandleDescribeObjectRequestAsync(IContext<DataExplorerDescribeObjectResponse> context, DataExplorerDescribeObjectParams describeParams)
        {
            Logger.Log("Processing describe object request");
            return Requests.AnswerAsync(context, async () =>
            {
                DbConnection connection = await GetConnectionAsync(describeParams.ConnectionUri);
                lock (connection)
                {
                    // Built per request from the connection's server version and the requested
                    // schema.
                    var metaData = new OracleObjectMetaData(Provider, UtilsBase.GetDBVersion(connection.ServerVersion), describeParams.SchemaName, false, 1, 1, false, false, -1);
                    (bool described, string text) = metaData.GetObjectMetaData(connection, describeParams.ObjectName, describeParams.SchemaName,
                        CommonMethods.GetSchemaObjectTypeFromDDEXType(describeParams.ObjectType), true);
                    // A false flag still carries text, which is sent as the error message.
                    return new DataExplorerDescribeObjectResponse
                    {
                        MessageType = described ? DataExplorerDescribeObjectMessageType.Data : DataExplorerDescribeObjectMessageType.Error,
                        Message = text
                    };
                }
            }, ex => new DataExplorerDescribeObjectResponse { MessageType = DataExplorerDescribeObjectMessageType.Error, Message = ex.Message });
        }

        internal Task<DataExplorerGenerateStatementResponse> HandleGenerateStatementRequestAsync(IContext<DataExplorerGenerateStatementResponse> context,
            DataExplorerGenerateStatementParams statementParams)
        {
            Logger.Log("Processing generate statement request");
            return Requests.AnswerAsync(context, async () =>
            {
                DbConnection connection = await GetConnectionAsync(statementParams.ConnectionUri);
                List<TableColumn> columns;
                // Filled only for DELETE; when it stays empty, GenerateStatement matches the row
                // by every column.
                List<string> keyColumns = new List<string>();
                lock (connection)
                {
                    // GetColumns reads through the data model, not this connection, but it runs
                    // inside the connection lock.
                    columns = GetColumns(statementParams);
                    if (statementParams.StatementType == DataExplorerGenerateStatementType.Delete)
                    {
                        var keyParams = new ArrayList
                        {
                            new AdapterParameter("NAME", DbType.String, statementParams.ObjectName, ParameterDirection.Input),
                            new AdapterParameter("OWNER", DbType.String, statementParams.SchemaName, ParameterDirection.Input)
                        };
                        // Primary-key column names come back one per row, in the first column.
                        using (DbDataReader reader = new ConnectionAdapterBase(connection, Provider).ExecuteQueryAdapter(ConnectionSQLList.TablePrimaryKeyColumnsQuery, keyParams))
                        {
                            while (reader.Read())
                            {
                                keyColumns.Add(reader.GetString(0));
                            }
                        }
                    }
                }
                // An empty column list is answered with an error rather than a statement with
                // nothing in it.
                if (columns.Count == 0)
                {
                    return new DataExplorerGenerateStatementResponse { MessageType = DataExplorerGenerateStatementMessageType.Error, Message = LocalizedResources.ErrCannotGenerateStatement };
                }
                return new DataExplorerGenerateStatementResponse
                {
                    MessageType = DataExplorerGenerateStatementMessageType.Data,
                    Message = GenerateStatement(statementParams.StatementType, Identifier(statementParams.SchemaName) + "." + Identifier(statementParams.ObjectName), columns, keyColumns)
                };
            }, ex => new DataExplorerGenerateStatementResponse { MessageType = DataExplorerGenerateStatementMessageType.Error, Message = ex.Message });
        }

        internal Task HandleInitializedEventAsync(IContext context, DataExplorerInitializedEventParams initializedParams)
        {
            // Stays null when the event has no parameters or names no folder.
            StorageDirectory = initializedParams?.StorageDirectory;
            Logger.Log("Data explorer initialized, storage directory " + StorageDirectory);
            return Task.CompletedTask;
        }

        internal Task HandleEditorOpenedEventAsync(IContext context, DataExplorerEditorOpenedEventParams openedParams)
        {
            Logger.Log(string.Format("Data explorer editor opened for {0} {1}", openedParams?.OwnerUri, openedParams?.FileUri));
            return Task.CompletedTask;
        }

        private static DataExplorerException NotConnected(string ownerUri)
        {
            // Raised wherever no data model or no open connection exists for the URI; the message
            // names the URI.
            return new DataExplorerException(DataExplorerExceptionCodes.Error_NotConnectedToOracle, string.Format(LocalizedResources.ConnectionDoesNotExist, ownerUri));
        }

        private static async Task<DbConnection> GetConnectionAsync(string ownerUri)
        {
            DbConnection connection = await ConnectionService.GetOrOpenConnectionAsync(ownerUri, ConnectionUsageType.Default);
            // A connection that is returned but not open counts as no connection at all.
            if (connection == null || connection.State != ConnectionState.Open)
            {
                throw NotConnected(ownerUri);
            }
            return connection;
        }

        /// <summary>
        /// A restriction as the JSON reader made it, with the values the data model reads: ids as numbers, schema lists as arrays
        /// </summary>
        private static OracleDDEXRestriction ToRestriction(OracleDDEXRestriction restriction)
        {
            object value = restriction.m_vRestriction;
            switch (restriction.m_vRestrictionType)
            {
                case OracleDDEXRestrictionType.OraDDEXRestriction_IncludeSchemas:
                case OracleDDEXRestrictionType.OraDDEXRestriction_ExcludeSchemas:
                    // A JSON array of names becomes string[]; any other value passes through as it
                    // was read.
                    value = (value as JArray)?.ToObject<string[]>() ?? value;
                    break;
                case OracleDDEXRestrictionType.OraDDEXRestriction_ObjectId:
                case OracleDDEXRestrictionType.OraDDEXRestriction_DefinerObjectId:
                    // e.g. a JSON 42 read as a long becomes uint 42; a value out of uint range
                    // throws, and the request ends with an error.
                    value = Convert.ToUInt32(value, CultureInfo.InvariantCulture);
                    break;
                case OracleDDEXRestrictionType.OraDDEXRestriction_StartIndex:
                case OracleDDEXRestrictionType.OraDDEXRestriction_EndIndex:
                    // Start and end indexes become int in the same way, with the same overflow
                    // rule.
                    value = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    break;
            }
            // Every other type keeps its value as read, rebuilt into a new restriction.
            return new OracleDDEXRestriction(restriction.m_vRestrictionType, value);
        }

        /// <summary>
        /// Adds the connected user and the schema that the restrictions name to the schemas whose objects the data model lists
        /// </summary>
        private static void IncludeSchemas(DataModelConnection dataModel, string ownerUri, OracleDDEXRestriction[] restrictions)
        {
            // Starts from the current list with empty entries dropped.
            var schemas = new ArrayList(dataModel.IncludedSchemas.Cast<string>().Where(schema => !string.IsNullOrEmpty(schema)).ToList());
            // Only the first OwnerName restriction counts, and only when its value is text.
            string owner = restrictions?.FirstOrDefault(r => r.m_vRestrictionType == OracleDDEXRestrictionType.OraDDEXRestriction_OwnerName)?.m_vRestriction as string;
            // The current user first, then the owner, each added once: with [HR], user SCOTT and
            // owner HR, the list becomes [HR, SCOTT].
            foreach (string schema in new[] { ConnectionService.GetCurrentUser(ownerUri), owner })
            {
                if (!string.IsNullOrEmpty(schema) && !schemas.Contains(schema))
                {
                    schemas.Add(schema);
                }
            }
            // Assigned only when the count or order differs, so an unchanged list leaves the data
            // model's setting untouched; dropped empty entries count as a change.
            if (schemas.Count != dataModel.IncludedSchemas.Count || !schemas.Cast<string>().SequenceEqual(dataModel.IncludedSchemas.Cast<string>()))
            {
                dataModel.IncludedSchemas = schemas;
            }
        }

        private static string FormatModifiedDateTime(DBObjectBasicProps properties)
        {
            // Null when the object has no modified time, which then never equals a request's time.
            return properties.modifiedDateTime?.ToString(ModifiedDateTimeFormat, CultureInfo.InvariantCulture);
        }

        // The modified time of a request in the format of FormatModifiedDateTime: the JSON reader may have read it as a
        // date and turned it into text of the current culture
        private static string FormatModifiedDateTime(string modifiedDateTime)
        {
            DateTime time;
            // Tries the current culture, then the invariant one; text that neither parses is
            // compared as it stands and so normally differs from the database time.
            return DateTime.TryParse(modifiedDateTime, CultureInfo.CurrentCulture, DateTimeStyles.None, out time)
                || DateTime.TryParse(modifiedDateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                ? time.ToString(ModifiedDateTimeFormat, CultureInfo.InvariantCulture) : modifiedDateTime;
        }

        /// <summary>
        /// Runs the CREATE statement of a code object (without the slash that ends it in a script)
        /// </summary>
        private static void Compile(DbConnection connection, string text)
        {
            // Trimming first lets a slash followed by blank lines still be found.
            string statement = text.Trim();
            if (statement.EndsWith("/"))
            {
                // e.g. "END;\n/" becomes "END;".
                statement = statement.Substring(0, statement.Length - 1).TrimEnd();
            }
            try
            {
                // Runs as a single statement with no parameters.
                new ConnectionAdapterBase(connection, Provider).ExecuteNonQueryAdapter(statement, null);
            }
            catch (Exception ex) when (Provider.IsDbProviderException(ex) && Provider.GetErrorNumber(ex) == SuccessWithCompilationError)
            {
                // The object was created but is invalid; the caller reads the errors separately,
                // so this is only logged, and any other database error propagates.
                Logger.Log(ex.Message);
            }
        }

        /// <summary>
        /// The columns of the table or view of a generate statement request, through the data model of its connection
        /// </summary>
        private static List<TableColumn> GetColumns(DataExplorerGenerateStatementParams statementParams)
        {
            DataModelConnection dataModel = ConnectionService.GetDataModelConnection(statementParams.ConnectionUri) ?? throw NotConnected(statementParams.ConnectionUri);
            // Relational and plain views list view columns; every other type is read as a table's
            // columns.
            OracleDDEXObjectTypes columnType = statementParams.ObjectType == OracleDDEXObjectTypes.OraDDEX_RelationalView || statementParams.ObjectType == OracleDDEXObjectTypes.OraDDEX_View
                ? OracleDDEXObjectTypes.OraDDEX_RelationalViewColumn : OracleDDEXObjectTypes.OraDDEX_RelationalTableColumn;
            var restrictions = new[]
            {
                new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_OwnerName, statementParams.SchemaName),
                new OracleDDEXRestriction(OracleDDEXRestrictionType.OraDDEXRestriction_ParentObjectName, statementParams.ObjectName)
            };
            lock (dataModel)
            {
                dataModel.GetObjects(columnType, restrictions, null, true, out QueryResult rows, out int count);
                // StringDatatype is true for any type name containing CHAR or CLOB, and for LONG;
                // those get '' instead of NULL as their placeholder value.
                return rows.Select(row => (TableViewColumn)DataExplorerObjects.Create(columnType, row.Row)).Select(column => new TableColumn
                {
                    ColumnName = column.Name,
                    NotNull = column.Nullable == "N",
                    Datatype = column.DataTypeName,
                    StringDatatype = column.DataTypeName != null && (column.DataTypeName.Contains("CHAR") || column.DataTypeName.Contains("CLOB") || column.DataTypeName == "LONG")
                }).ToList();
            }
        }

        /// <summary>
        /// A SELECT of all the columns, an INSERT of a row with empty values to fill in, or a DELETE of a row by its primary key
        /// (by all its columns when it has none)
        /// </summary>
        private static string GenerateStatement(DataExplorerGenerateStatementType type, string objectName, List<TableColumn> columns, List<string> keyColumns)
        {
            var statement = new StringBuilder();
            switch (type)
            {
                case DataExplorerGenerateStatementType.Select:
                    // e.g. columns ID and NAME give "SELECT ID,\n       NAME\nFROM" followed by
                    // the object name.
                    statement.Append("SELECT ").Append(string.Join(",\n       ", columns.Select(column => Identifier(column.ColumnName))));
                    statement.Append("\nFROM ").Append(objectName);
                    break;
                case DataExplorerGenerateStatementType.Insert:
                    // Columns are listed in the order the data model returned them, matching the
                    // VALUES list below.
                    statement.Append("INSERT INTO ").Append(objectName).Append(" (").Append(string.Join(", ", columns.Select(column => Identifier(column.ColumnName))));
                    statement.Append(")\nVALUES (").Append(string.Join(",\n        ", columns.Select(Value))).Append(")");
                    break;
                // Every type other than Select and Insert builds a DELETE.
                default:
                    // Key names are matched exactly; key names with no matching column are
                    // dropped.
                    IEnumerable<TableColumn> keys = keyColumns.Count > 0 ? columns.Where(column => keyColumns.Contains(column.ColumnName)) : columns;
                    statement.Append("DELETE FROM ").Append(objectName);
                    statement.Append("\nWHERE ").Append(string.Join("\nAND   ", keys.Select(column => Identifier(column.ColumnName) + " = " + Value(column))));
                    break;
            }
            // Every statement ends with a semicolon.
            return statement.Append(";").ToString();
        }

        // The value to fill in for a column, with its type
        private static string Value(TableColumn column)
        {
            return (column.StringDatatype ? "''" : "NULL") + " /* " + column.Datatype + (column.NotNull ? " NOT NULL" : string.Empty) + " */";
        }

        private static string Identifier(string name)
        {
            // Names that UtilsBase says need no quotes are left exactly as written.
            return UtilsBase.IdentifierNeedsQuotes(name) ? UtilsBase.AddQuotes(name) : name;
        }
    }
}
