/*
 * Builds completion metadata for one document's database connection and streams it to the host in
 * events. Callers queue fetch requests in a locked linked list, and FetchObjectsAsync drains that
 * queue front to back. For each request it runs up to five stages: the user list, the schema's
 * objects, the schema's columns, public synonyms, and the columns of every other owner. Query
 * stages send their rows in batches of 25 first and 15000 after that. A change in the queue count
 * while a request runs makes the loop re-queue the unfinished stages at the back. One shared
 * cancellation source turns later stages into no-ops once CancelQueryExecution runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Connection.Contracts;
using Oracle.Tools.Shared.Intellisense;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Services;
using ZalraNia.Services.LanguageService.Contracts;

namespace Oracle.Tools.Shared.Intellisense
{
    public class IntellisenseMetadata
    {
        /// <summary>
        /// Column name used to read both the name and the quoting flag of each row in
        /// PrepareAllObjectsListAsync.
        /// </summary>
        private const string OBJECT_NAME = "OBJECT_NAME";
        private DbProvider Provider;
        private string ConnectedUser { get; set; }
        /// <summary>
        /// Sent as OwnerUri or Uri in every event this class raises, so each batch is tied to this
        /// document.
        /// </summary>
        public string DocumnetURI { get; set; }
        /// <summary>
        /// Starts as the constructor value; FetchAllObjectsAsync replaces it with the version read
        /// from the live connection, and both GetObjectsAsync overloads use whichever value is
        /// current.
        /// </summary>
        private DatabaseVersion DBVersion { get; set; }
        /// <summary>
        /// Pending fetch requests; FetchObjectsAsync takes from the front, and callers may push to
        /// either end. Every mutation in this class goes through
        /// IntelliSenseFetchRequestListLockObj.
        /// </summary>
        private LinkedList<IntelliSenseRequest> IntelliSenseFetchRequestList { get; set; }
        /// <summary>
        /// True while FetchObjectsAsync is draining the queue; reset to false when the loop finds
        /// the queue empty.
        /// </summary>
        public bool IntelliSenseFetchForSchemaInProgress { get; set; }

        /// <summary>
        /// Maps the OBJECT_TYPE text from the all-objects query to the enum; its keys are exactly
        /// the IN list of that query, so a new type must be added in both places or the lookup
        /// throws.
        /// </summary>
        private Dictionary<string, SchemaObjectType> SchemaTypeVsObjectType = new Dictionary<string, SchemaObjectType>()
        {
            {  "TABLE" , SchemaObjectType.Table},
            {  "VIEW" , SchemaObjectType.View },
            {  "SEQUENCE" , SchemaObjectType.Sequence},
            {  "PROCEDURE" , SchemaObjectType.Procedure},
            {  "PACKAGE" , SchemaObjectType.Package},
            {  "SYNONYM" , SchemaObjectType.Synonym},
            {  "FUNCTION" , SchemaObjectType.Function},
        };

        /// <summary>
        /// Rows per batch after the first one, and also the multiplier SetFetchSize applies to the
        /// reported row size.
        /// </summary>
        private const long BatchSize = 15000;
        /// <summary>
        /// Size of the first batch of each query, so the first event goes out after 25 rows; e.g.
        /// 15035 rows are sent as 25, then 15000, then a tail of 10.
        /// </summary>
        private const long InitialBatchSize = 25;
        private readonly ConnectionAdapter m_connectionAdapter;
        /// <summary>
        /// Guards every add, clear and remove on IntelliSenseFetchRequestList, since requests may
        /// be queued while FetchObjectsAsync is removing them.
        /// </summary>
        private readonly object IntelliSenseFetchRequestListLockObj = new object();
        /// <summary>
        /// One source for the life of the instance; nothing in this class replaces it, so after
        /// CancelQueryExecution every later fetch on this instance skips its work.
        /// </summary>
        private CancellationTokenSource CancellationTokenSrc = new CancellationTokenSource();

        /// <summary>
        /// The connection adapter and the metadata queries share the same provider; the queue
        /// starts empty and no fetch is marked in progress.
        /// </summary>
        public IntellisenseMetadata(DbProvider dbProvider, string connectedUser, string docURI, DatabaseVersion dbBVersion)
        {
            m_connectionAdapter = new ConnectionAdapter(dbProvider);
            Provider = dbProvider;
            DocumnetURI = docURI;
            ConnectedUser = connectedUser; 
            DBVersion = dbBVersion;
            IntelliSenseFetchRequestList = new LinkedList<IntelliSenseRequest>();
            IntelliSenseFetchForSchemaInProgress = false;
        }
        /// <summary>
        /// Pushing to the front makes the request the next one FetchObjectsAsync takes; either push
        /// raises the count that the running loop compares against its snapshot. The node is built
        /// before the lock so the locked section only links it.
        /// </summary>
        public void AddIntelliseFechRequestToList(bool addtoFront, IntelliSenseRequest intelliSenseRequest)
        {
            var node = new LinkedListNode<IntelliSenseRequest>(intelliSenseRequest);
            lock (IntelliSenseFetchRequestListLockObj)
            {
                if (addtoFront)
                {
                    IntelliSenseFetchRequestList.AddFirst(node);
                }
                else
                {
                    IntelliSenseFetchRequestList.AddLast(node);
                }
            }
        }
        /// <summary>
        /// Emptying a non-empty queue also changes the count, so a running FetchObjectsAsync treats
        /// its current request as interrupted and re-queues the remaining stages.
        /// </summary>
        public void ClearIntelliseFechRequestList()
        {
            lock (IntelliSenseFetchRequestListLockObj)
            {
                IntelliSenseFetchRequestList.Clear();
            }
        }
        /// <summary>
        /// Only removeFront true removes anything; false leaves the list as it is.
        /// LinkedList.RemoveFirst throws InvalidOperationException on an empty list, so callers
        /// remove only after seeing Count above zero.
        /// </summary>
        public void RemoveItemFromIntelliseFechRequestList(bool removeFront)
        {
            lock (IntelliSenseFetchRequestListLockObj)
            {
                if (removeFront)
                {
                    IntelliSenseFetchRequestList.RemoveFirst();
                }
            }
        }
        /// <summary>
        /// Creates a fresh OracleObjectMetaData for each call, with the current DBVersion, and ties
        /// the query to the shared token so CancelQueryExecution also stops it.
        /// </summary>
        public async Task<List<CompletionItem>> GetObjectsAsync(string name  , string childObjectName, string owner, SchemaObjectType objType, DbConnection dbConnection)
        {
            OracleObjectMetaData objMetaData = new OracleObjectMetaData(DBVersion, Provider);

           return await objMetaData.GetObjectsAsync(name, childObjectName, owner, objType, dbConnection, CancellationTokenSrc.Token);
        }

        /// <summary>
        /// Same as the overload above, but takes a parameter object describing several objects
        /// instead of one name, child name and owner.
        /// </summary>
        public async Task<List<CompletionItem>> GetObjectsAsync(FetchMultipleObjectsRequestParameter reqParameter, DbConnection dbConnection)
        {
            OracleObjectMetaData objMetaData = new OracleObjectMetaData(DBVersion, Provider);

            return await objMetaData.GetObjectsAsync(reqParameter, dbConnection, CancellationTokenSrc.Token);
        }

        /// <summary>
        /// Drives the whole build: each pass takes one request and runs its stages in a fixed order
        /// (user list, objects, columns, public synonyms, other owners' columns), checking the
        /// queue count between stages. The check is by count alone, so a clear followed by adds
        /// that restore the same count is not detected.
        /// </summary>
        public async Task FetchObjectsAsync(DbConnection dbConn, ICommunicationManager hostingProviderService)
        {
            LinkedListNode<IntelliSenseRequest> node = null;
            int previousCount = 0;
            string schema = string.Empty;
            bool connectedUser = false;
            string connectedorOtherUser = string.Empty;
            
            // Loops until the queue is empty, including requests this loop re-queues itself, so an
            // interrupted request is finished on a later pass.
            while (IntelliSenseFetchRequestList.Count > 0)
            {
                IntelliSenseFetchForSchemaInProgress = true;

                // Reads the head before removing it, so the request value survives the removal.
                node = IntelliSenseFetchRequestList.First;
                IntelliSenseRequest intelliSenseRequest = node.Value;
                RemoveItemFromIntelliseFechRequestList(true);
                // Snapshot of the queue size right after this request left it; any later
                // difference means another caller added or cleared requests while a stage was
                // awaited.
                previousCount = IntelliSenseFetchRequestList.Count;

                schema = intelliSenseRequest.Schema;
                connectedUser = intelliSenseRequest.ConnectedUser;
                // Used only in log text.
                connectedorOtherUser = connectedUser ? "connected" : "other";

                // check if the request is created for connected user.
                if (connectedUser && intelliSenseRequest.DataToFetch == DataToFetch.All)
                {
                    Logger.Log("Fetching schemalist for connected user.", "FetchObjectsAsync");
                    // The user list is sent only for a connected-user request asking for All;
                    // partial requests never repeat it.
                    await FetchSchemaList(dbConn, schema, hostingProviderService);
                    Logger.Log("Fetched schemalist for connected user.", "FetchObjectsAsync");
                }

                // check if the count has changed. If yes then the request was cancelled and new one is created.
                if (previousCount != IntelliSenseFetchRequestList.Count)
                {
                    // Interrupted before the objects stage, so the whole request is queued again
                    // at the back as All, behind the requests that caused the change.
                    this.AddIntelliseFechRequestToList(false, new IntelliSenseRequest { Schema = intelliSenseRequest.Schema, ConnectedUser = intelliSenseRequest.ConnectedUser, DataToFetch = DataToFetch.All });
                }
                else
                {
                    // All is matched by equality here, so a re-queued request carrying only column
                    // or synonym flags skips the objects stage.
                    if (intelliSenseRequest.DataToFetch == DataToFetch.All)
                    {
                        Logger.Log("Fetching objects for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                        // Streams the schema's objects in batches; the returned list is not used
                        // here.
                        await FetchAllObjectsAsync(dbConn, schema, hostingProviderService, connectedUser);
                        Logger.Log("Fetched objects for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                    }
                    // check if the count has changed. If yes then the request was cancelled and new one is created.
                    if (previousCount != IntelliSenseFetchRequestList.Count)
                    {
                        // create columns and public synonyms request again.
                        this.AddIntelliseFechRequestToList(false, new IntelliSenseRequest { Schema = intelliSenseRequest.Schema, ConnectedUser = intelliSenseRequest.ConnectedUser, DataToFetch = (DataToFetch.All_Table_Columns | DataToFetch.Public_Synonyms) });
                    }
                    else
                    {
                        // Runs for All or for any request whose flags include All_Table_Columns,
                        // as the re-queued column and synonym request does.
                        if (intelliSenseRequest.DataToFetch == DataToFetch.All || (intelliSenseRequest.DataToFetch & DataToFetch.All_Table_Columns) == DataToFetch.All_Table_Columns)
                        {
                            Logger.Log("Fetching columns for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                            // With connectedUser true this fetches the columns owned by the
                            // schema; with false, the same call fetches every other owner's
                            // columns instead.
                            await FetchAllColumnsAsync(dbConn, schema, hostingProviderService, connectedUser);
                            Logger.Log("Fetched columns for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                        }
                        //  fetch rest of the data for connected user.
                        if (connectedUser)
                        {
                            // check if the count has changed. If yes then the request was cancelled and new one is created.
                            if (previousCount != IntelliSenseFetchRequestList.Count)
                            {
                                // create ddata requuest again for others.
                                this.AddIntelliseFechRequestToList(false, new IntelliSenseRequest { Schema = intelliSenseRequest.Schema, ConnectedUser = intelliSenseRequest.ConnectedUser, DataToFetch = (DataToFetch.Public_Synonyms | DataToFetch.All_Table_Columns_For_Non_Connected_User) });
                                // Skips the ready event for this pass; the re-queued request sends
                                // it when it completes.
                                continue;
                            }
                            else
                            {
                                // fetch public synonyms
                                if (intelliSenseRequest.DataToFetch == DataToFetch.All || (intelliSenseRequest.DataToFetch & DataToFetch.Public_Synonyms) == DataToFetch.Public_Synonyms)
                                {
                                    Logger.Log("Fetching public synoyms for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                                    // Runs only for connected-user requests, because this stage
                                    // sits inside the connectedUser branch.
                                    await FetchPublicSynonymsAsync(dbConn, schema, hostingProviderService);
                                    Logger.Log("Fetched public synoyms for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                                }

                                // check if the count has changed. If yes then the request was cancelled and new one is created.
                                if (previousCount != IntelliSenseFetchRequestList.Count)
                                {
                                    // create Table data requuest again for others.
                                    this.AddIntelliseFechRequestToList(false, new IntelliSenseRequest { Schema = intelliSenseRequest.Schema, ConnectedUser = intelliSenseRequest.ConnectedUser, DataToFetch = DataToFetch.All_Table_Columns_For_Non_Connected_User });
                                    // Only the other owners' columns are left, so only that flag
                                    // is re-queued, and the ready event waits for that request.
                                    continue;
                                }
                                else
                                {
                                    //fetch table columns
                                    if (intelliSenseRequest.DataToFetch == DataToFetch.All || (intelliSenseRequest.DataToFetch & DataToFetch.All_Table_Columns_For_Non_Connected_User) == DataToFetch.All_Table_Columns_For_Non_Connected_User)
                                    {
                                        Logger.Log("Fetching table columns for non connected user.", "FetchObjectsAsync");
                                        // Passing false makes the column query use OWNER !=
                                        // schema, so all other owners' columns come in one pass.
                                        await FetchAllColumnsAsync(dbConn, schema, hostingProviderService, false);
                                        Logger.Log("Fetched table columns for " + connectedorOtherUser + " user.", "FetchObjectsAsync");
                                    }
                                }
                            }
                        }
                        // Send done signal after complete intellisense data is fetched
                        Logger.Log("Sending Intellisense built notification", "FetchObjectsAsync");
                        // Reached once per request that was not diverted to the back of the queue,
                        // after all of its stages have run.
                        await hostingProviderService.SendEventToChannelAsync<IntellisenseReadyParameters>(IntelliSenseReadyEvent.Event, new IntellisenseReadyParameters { Uri = DocumnetURI });
                        Logger.Log("Intellisense built notification sent.", "FetchObjectsAsync");
                    }
                }
            }

            // Set only after the queue has been seen empty.
            IntelliSenseFetchForSchemaInProgress = false;
        }

        /// <summary>
        /// Returns null when the connection is null or cancellation was requested. Otherwise it
        /// first re-derives DBVersion from the server version string, then streams the objects.
        /// </summary>
        public async Task<List<AllObjectsData>> FetchAllObjectsAsync(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService, bool connectedUser)
        {
            List<AllObjectsData> opResults = null;

            if (dbConn != null && !CancellationTokenSrc.IsCancellationRequested)
            {
                // Refreshes the version from the live connection, so later GetObjectsAsync calls
                // use the server's version rather than the constructor argument.
                DBVersion = UtilsBase.GetDBVersion(dbConn.ServerVersion);
                opResults = await PrepareAllObjectsListAsync(dbConn, schema, hostingProviderService, connectedUser);
            }

            return opResults;
        }

        /// <summary>
        /// Returns null without querying when the connection is null or cancellation was requested;
        /// otherwise it defers to PrepareAllColumnsListAsync.
        /// </summary>
        public async Task<List<AllColumnData>> FetchAllColumnsAsync(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService, bool connectedUser)
        {
            List<AllColumnData> opResults = null;

            if (dbConn != null && !CancellationTokenSrc.IsCancellationRequested)
            {
                opResults = await PrepareAllColumnsListAsync(dbConn, schema, hostingProviderService, connectedUser);
            }
            return opResults;
        }

        /// <summary>
        /// Sends every user name in a single event, not in batches, and returns the same list. A
        /// closed connection or a prior cancellation returns an empty list and sends nothing.
        /// </summary>
        public async Task<List<string>> FetchSchemaList(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService)
        {
            var schemas = new List<string>();
            if (!CancellationTokenSrc.IsCancellationRequested)
            {
                // Sorted by name so the list arrives ready to show.
                var sql = "SELECT USERNAME FROM ALL_USERS ORDER BY USERNAME";
                DbCommand dbCommand = Provider.CreateDbProviderCommand();
                dbCommand.CommandText = sql;
                DbDataReader dataReader = null;
                if (dbConn.State == ConnectionState.Open)
                {
                    try
                    {
                        dbCommand = dbConn.CreateCommand();
                        dbCommand.CommandText = sql;

                        Logger.Log("Executing sql to get user information.", "FetchSchemaList");

                        // The shared token lets CancelQueryExecution stop this query.
                        dataReader = await m_connectionAdapter.ExecuteQueryAdapterExtAsync(dbCommand, CancellationTokenSrc.Token);

                        Logger.Log("Executed sql to get user information.", "FetchSchemaList");

                        int count = 0;

                        Logger.Log("Reading user information.", "FetchSchemaList");
                        while (await dataReader.ReadAsync())
                        {
                          // Each row must hold a string USERNAME because of the direct cast.
                          schemas.Add((string)dataReader["USERNAME"]);
                          count ++;
                        }
                        Logger.Log("Read user information.", "FetchSchemaList");
                        Logger.Log("Sending users data to channel.", "FetchSchemaList");
                        // The requested schema is echoed back with the list so the receiver knows
                        // which request it answers.
                        await hostingProviderService.SendEventToChannelAsync<IntelliSenseSchemaListEventParams>(IntelliSenseSchemaList.Event, new IntelliSenseSchemaListEventParams { OwnerUri = DocumnetURI, SchemaList = schemas, Schema = schema });
                        
                        Logger.Log("Sent users data to channel.", "FetchSchemaList");
                    }
                    catch
                    {
                        Logger.Log("Exception while fetching user data.", "FetchSchemaList");
                        // Errors are rethrown only when no cancellation was requested; after a
                        // cancel, the failure of the interrupted query is logged and the list read
                        // so far is returned.
                        if (!CancellationTokenSrc.Token.IsCancellationRequested)
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        dbCommand?.Dispose();
                        dataReader?.Close();
                    }
                }
            }
            return schemas;
        }

        public async Task<List<SynonymData>> FetchPublicSynonymsAsync(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService)
        {
            List<SynonymData> opResults = null;

            if (dbConn != null && !CancellationTokenSrc.IsCancellationRequested)
            {
                opResults = await PreparePublicSynonymsListAsync(dbConn, schema, hostingProviderService);
            }

            return opResults;
        }

        /// <summary>
        /// The fetch size is the adapter's reported row size times BatchSize; e.g. a reported row
        /// size of 200 gives 200 × 15000 = 3,000,000, passed to the provider.
        /// </summary>
        private void SetFetchSize(DbDataReader reader, long rowSize)
        {
             long fetchSize = rowSize * BatchSize;
             Provider.SetFetchSize(reader, fetchSize);
        }

        /// <summary>
        /// Streams column rows to the host in batches rather than building one large list. Each
        /// full batch is sent and then dropped, so after a normal finish the return value is null.
        /// It holds rows only when a cancelled read ends the loop before they are sent.
        /// </summary>
        internal async Task<List<AllColumnData>> PrepareAllColumnsListAsync(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService, bool connectedUser)
        {
            List<AllColumnData> columnList = null;
            var connectedorOtherUser = connectedUser ? "connected" : "other";

            if (!CancellationTokenSrc.IsCancellationRequested)
            {
                DbCommand cmd = Provider.CreateDbProviderCommand();

                if (dbConn.State == ConnectionState.Open)
                {
                    DbDataReader dataReader = null;
                    try
                    {
                        if (!CancellationTokenSrc.IsCancellationRequested)
                        {
                            cmd = Provider.CreateDbProviderCommand();
                            // The single bind value is the schema, used by both the connected and
                            // the other-owner form of the filter.
                            var bindVarList = new List<AdapterParameter> { new AdapterParameter(schema, DbType.String) };

                            if (dbConn.State == ConnectionState.Open)
                            {
                                // The placeholder is swapped below for an equal or not-equal test
                                // on OWNER.
                                var sql = @"
SELECT  TABLE_NAME,
        COLUMN_NAME,
        OWNER
FROM    ALL_TAB_COLUMNS WHERE <WHERECLAUSE>";
                                if (connectedUser)
                                {
                                    // Connected pass: only columns owned by the schema.
                                    sql = sql.Replace("<WHERECLAUSE>", "OWNER =:1");
                                }
                                else
                                {
                                    // Other-owner pass: every visible column not owned by the
                                    // schema.
                                    sql = sql.Replace("<WHERECLAUSE>", "OWNER !=:1");
                                }

                                Logger.Log("Executing all_table columns sql for user: " + connectedorOtherUser + ".", "PrepareAllColumnsListAsync");
                                
                                long rowSize = 0;
                                (dataReader, rowSize) = await m_connectionAdapter.ExecuteQueryAdapterExtAsync(sql, CommandType.Text, false, false, 0, -1, bindVarList, dbConn, CancellationTokenSrc.Token);

                                // Set right after execution so the following reads use the larger
                                // fetch size.
                                SetFetchSize(dataReader, rowSize);

                                Logger.Log("Executed all_table columns sql for user: " + connectedorOtherUser + ".", "PrepareAllColumnsListAsync");

                                // count is rows in the current batch, batchCount is only for logs,
                                // and batchSize starts at 25 and becomes 15000 after the first
                                // send.
                                long count = 0;
                                long batchCount = 1;
                                long batchSize = InitialBatchSize;
                                while (await dataReader.ReadAsync(CancellationTokenSrc.Token))
                                {
                                    // A new list is started for each batch, because the previous
                                    // one was handed to the event and then dropped.
                                    if (columnList == null)
                                    {
                                        Logger.Log(string.Format("Reading all_table columns for batch# : {0}, user: {1}.", batchCount, connectedorOtherUser), "PrepareAllColumnsListAsync");
                                        columnList = new List<AllColumnData>();
                                    }

                                    // The direct casts require non-null strings in all three
                                    // columns.
                                    columnList.Add(new AllColumnData
                                    {
                                        Name = (string)dataReader["COLUMN_NAME"],
                                        TableName = (string)dataReader["TABLE_NAME"],
                                        QuoteNeeded = UtilsBase.IdentifierNeedsQuotes((string)dataReader["COLUMN_NAME"]),
                                        Owner = (string)dataReader["OWNER"]
                                    });
                                    count++;
                                    // Example: the 25th row sends the first batch, then count
                                    // resets and every 15000 rows send another.
                                    if (count == batchSize)
                                    {
                                        Logger.Log(string.Format("Sending all_table columns to channel for batch# : {0}, user: {1}, record Count:{2}.", batchCount, connectedorOtherUser, count), "PrepareAllColumnsListAsync");

                                        // ConnUser tells the receiver whether these columns belong
                                        // to the schema or to other owners.
                                        await hostingProviderService.SendEventToChannelAsync<IntelliSenseColumnsDataEventParams>(IntelliSenseColumnsData.Event, new IntelliSenseColumnsDataEventParams { OwnerUri = DocumnetURI, ColumnList = columnList, Schema = schema, ConnUser = connectedUser });
                                        
                                        Logger.Log(string.Format("Sent all_table columns to channel for batch# : {0}, user: {1}, record Count:{2}.", batchCount, connectedorOtherUser, count), "PrepareAllColumnsListAsync");

                                        columnList = null;
                                        count = 0;
                                        batchCount ++;
                                        batchSize = BatchSize;
                                    }
                                }

                                // Sends the final partial batch; with zero rows nothing is sent at
                                // all.
                                if (count > 0)
                                {
                                    Logger.Log(string.Format("Sending all_table columns to channel for user: {0}, record Count:{1}.", connectedorOtherUser, count), "PrepareAllColumnsListAsync");

                                    await hostingProviderService.SendEventToChannelAsync<IntelliSenseColumnsDataEventParams>(IntelliSenseColumnsData.Event, new IntelliSenseColumnsDataEventParams { OwnerUri = DocumnetURI, ColumnList = columnList, Schema = schema, ConnUser = connectedUser });
                                    
                                    Logger.Log(string.Format("Sent all_table columns to channel for user: {0}, record Count:{1}.", connectedorOtherUser, count), "PrepareAllColumnsListAsync");

                                    columnList = null;
                                }
                            }
                        }
                    }
                    catch
                    {
                        Logger.Log("Exception while fetching all_table columns for user: " + connectedorOtherUser + ".", "PrepareAllColumnsListAsync");
                        // Errors raised after a cancel are logged and swallowed, so an interrupted
                        // fetch returns quietly.
                        if (!CancellationTokenSrc.Token.IsCancellationRequested)
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        // Runs on success, on error and on swallowed cancellation.
                        cmd?.Dispose();
                        dataReader?.Close();
                    }
                }
            }

            return columnList;
        }

        /// <summary>
        /// Streams every public synonym with its target owner and name, batched like the column
        /// fetch, and returns null after a normal finish. The schema argument does not affect the
        /// query; it is only echoed in each event.
        /// </summary>
        private async Task<List<SynonymData>> PreparePublicSynonymsListAsync(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService)
        {
            List<SynonymData> publicSynonyms = null;
            if (!CancellationTokenSrc.IsCancellationRequested)
            {
                DbCommand cmd = Provider.CreateDbProviderCommand();
                DbDataReader dataReader = null;
                if (dbConn.State == ConnectionState.Open)
                {
                    try
                    {
                        long count = 0;

                        // Using owner name as bind parameter does not work. It returns TABLE_OWNER as "PUBLIC".

                        cmd = Provider.CreateDbProviderCommand();

                        Logger.Log("Executing public synonyms sql.", "PreparePublicSynonymsListAsync");

                        // The owner is written as a literal because of the bind behaviour noted
                        // above.
                        var sql = @"
SELECT  SYNONYM_NAME,               
        TABLE_OWNER,
        TABLE_NAME
FROM    ALL_SYNONYMS  WHERE OWNER = 'PUBLIC'";
                        long rowSize = 0;
                        (dataReader, rowSize) = await m_connectionAdapter.ExecuteQueryAdapterExtAsync(sql, CommandType.Text, false, false, 0, -1, null, dbConn, CancellationTokenSrc.Token);


                        SetFetchSize(dataReader, rowSize);

                        Logger.Log("Executed public synonyms sql.", "PreparePublicSynonymsListAsync");

                        long batchCount = 1;
                        long batchSize = InitialBatchSize;

                        // Reads with the shared token, so a cancel can stop a long result
                        // mid-stream.
                        while(await dataReader.ReadAsync(CancellationTokenSrc.Token))
                        {
                            if (publicSynonyms == null)
                            {
                                Logger.Log(string.Format("Reading public synonyms for batch# : {0}", batchCount), "PreparePublicSynonymsListAsync");

                                publicSynonyms = new List<SynonymData>();
                            }
                            publicSynonyms.Add(new SynonymData
                            {
                                Name = (string)dataReader["SYNONYM_NAME"],
                                TableName = (string)dataReader["TABLE_NAME"],
                                TableOwner = (string)dataReader["TABLE_OWNER"],
                                QuoteNeeded = UtilsBase.IdentifierNeedsQuotes((string)dataReader["SYNONYM_NAME"])
                            });
                            count++;
                            // batchSize moves to 15000 before the first send here; the effect is
                            // the same as in the other fetches, which change it after sending.
                            if (count == batchSize)
                            {
                                batchSize = BatchSize;
                                Logger.Log(string.Format("Sending public synonyms to channel for batch# : {0}, record Count:{1}", batchCount, count), "PreparePublicSynonymsListAsync");

                                await hostingProviderService.SendEventToChannelAsync<IntelliSensePublicSynonymsDataEventParams>(IntelliSensePublicSynonymsData.Event, new IntelliSensePublicSynonymsDataEventParams { OwnerUri = DocumnetURI, PublicSynonymList = publicSynonyms, Schema = schema });

                                Logger.Log(string.Format("Sent public synonyms to channel for batch# : {0}, record Count:{1}", batchCount, count), "PreparePublicSynonymsListAsync");

                                count = 0;
                                // Dropping the list makes the next row start a new batch.
                                publicSynonyms = null;
                                batchCount ++;
                            }
                        }

                        // Sends the tail only; an empty result sends no synonym event.
                        if (count > 0)
                        {
                            Logger.Log( string.Format("Sending public synonyms to channel, record Count:{0} ", count), "PreparePublicSynonymsListAsync");

                            await hostingProviderService.SendEventToChannelAsync<IntelliSensePublicSynonymsDataEventParams>(IntelliSensePublicSynonymsData.Event, new IntelliSensePublicSynonymsDataEventParams { OwnerUri = DocumnetURI, PublicSynonymList = publicSynonyms, Schema = schema });

                            Logger.Log(string.Format("Sent public synonyms to channel , record Count:{0} ", count), "PreparePublicSynonymsListAsync");
                            publicSynonyms = null;
                        }
                    }
                    catch
                    {
                        Logger.Log("Exception while fetching  public synonyms.", "PreparePublicSynonymsListAsync");
                        // Errors after a cancel are swallowed like the other fetches, returning
                        // the unsent rows, if any.
                        if (!CancellationTokenSrc.Token.IsCancellationRequested)
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        cmd?.Dispose();
                        dataReader?.Close();
                    }
                }
            }
            return publicSynonyms;
        }

        /// <summary>
        /// Streams the schema's tables, views, sequences, procedures, packages, synonyms and
        /// functions in batches. Unlike the other fetches, it returns null at once when
        /// cancellation was requested or the connection is not open.
        /// </summary>
        private async Task<List<AllObjectsData>> PrepareAllObjectsListAsync(DbConnection dbConn, string schema, ICommunicationManager hostingProviderService, bool connetedUser)
        {
            List<AllObjectsData> allobjectsList = null;
            DbCommand cmd = null;
            DbDataReader dataReader = null;
            var connectedorOtherUser = connetedUser ? "connected" : "other";

            if (CancellationTokenSrc.IsCancellationRequested || dbConn.State != ConnectionState.Open)
            {
                return null;
            }
            // The schema is bound as :1 in the owner filter.
            var args = new List<AdapterParameter> { new AdapterParameter(schema, DbType.String) };
            try
            {
                cmd = Provider.CreateDbProviderCommand();
               
                long count = 0;
                string commandTxt =
                  @"
SELECT  OBJECT_NAME,
        OBJECT_TYPE
FROM    ALL_OBJECTS  WHERE OWNER = :1 AND OBJECT_TYPE IN ('TABLE' , 'VIEW', 'SEQUENCE', 'PROCEDURE', 'PACKAGE', 'SYNONYM' , 'FUNCTION')";
                                
                long rowSize = 0;

                Logger.Log("Executing all objects sql for user: " + connectedorOtherUser, "PrepareAllObjectsListAsync");

                (dataReader, rowSize) = await m_connectionAdapter.ExecuteQueryAdapterExtAsync(commandTxt, CommandType.Text, false, false, 0, -1, args, dbConn, CancellationTokenSrc.Token);

                SetFetchSize(dataReader, rowSize);

                Logger.Log("Executed all objects sql for user: " + connectedorOtherUser, "PrepareAllObjectsListAsync");

                long batchCount = 1;
                long batchSize = InitialBatchSize;

                while (await dataReader.ReadAsync(CancellationTokenSrc.Token))
                {
                    if (allobjectsList == null)
                    {
                        allobjectsList = new List<AllObjectsData>();

                        Logger.Log(string.Format("Reading all objects for batch# : {0}, user: {1}", batchCount, connectedorOtherUser), "PrepareAllObjectsListAsync");
                    }

                    // Owner comes from the schema argument, not from the row, since the query
                    // already filters on that owner.
                    allobjectsList.Add(new AllObjectsData
                    {
                        Owner = schema,
                        Name = (string)dataReader[OBJECT_NAME],
                        QuoteNeeded = UtilsBase.IdentifierNeedsQuotes((string)dataReader[OBJECT_NAME]),
                        Type = SchemaTypeVsObjectType[((string)dataReader["OBJECT_TYPE"])?.ToUpper()]
                    });
                    count++;
                    // Same batching as the other fetches: 25 rows first, then every 15000.
                    if (count == batchSize)
                    {
                        Logger.Log(string.Format("Sending all objects to channel for batch# : {0}, user: {1}", batchCount, connectedorOtherUser), "PrepareAllObjectsListAsync");

                        await hostingProviderService.SendEventToChannelAsync<IntelliSenseAllObjectsDataEventParams>(IntelliSenseAllObjectsData.Event, new IntelliSenseAllObjectsDataEventParams { OwnerUri = DocumnetURI, ObjectList = allobjectsList, Schema = schema});

                        Logger.Log(string.Format("Sent all objects to channel for batch# : {0}, user: {1}.", batchCount, connectedorOtherUser), "PrepareAllObjectsListAsync");

                        allobjectsList = null;
                        count = 0;
                        batchCount ++;
                        batchSize = BatchSize;
                    }
                }

                // The tail batch is sent only when rows remain; an empty schema sends no objects
                // event.
                if (count > 0)
                {
                    Logger.Log(string.Format("Sending all objects to channel for user: {0}, record Count:{1}", connectedorOtherUser, count), "PrepareAllObjectsListAsync");

                    await hostingProviderService.SendEventToChannelAsync<IntelliSenseAllObjectsDataEventParams>(IntelliSenseAllObjectsData.Event, new IntelliSenseAllObjectsDataEventParams { OwnerUri = DocumnetURI, ObjectList = allobjectsList, Schema = schema });

                    Logger.Log(string.Format("Sent all objects to channel for user: {0}, record Count:{1}", connectedorOtherUser, count), "PrepareAllObjectsListAsync");

                    allobjectsList = null;
                }
            }
            catch
            {
                Logger.Log("Exception while fetching  all objects for user: " + connectedorOtherUser, "PrepareAllObjectsListAsync");
                // After a cancel, a failure of the interrupted query is logged and swallowed, and
                // any unsent rows are returned.
                if (!CancellationTokenSrc.Token.IsCancellationRequested)
                {
                    throw;
                }
            }
            finally
            {
                cmd?.Dispose();
                dataReader?.Close();
            }
            return allobjectsList;
        }

        /// <summary>
        /// Cancels the shared token first, so the pending stage checks see it, and then cancels the
        /// running command through the adapter. Both calls share one try, so a failure of the first
        /// skips the second. The empty catch swallows any failure.
        /// </summary>
        public void CancelQueryExecution()
        {
            try
            {
                CancellationTokenSrc.Cancel();
                m_connectionAdapter?.Cancel();
            }
            catch
            {
            }
        }
    }
}
