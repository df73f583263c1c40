/*
 * Keeps one ConnectionInfo per owner URI, each holding a storage of DbConnections keyed by
 * connection type, and serves the connect, disconnect, cancel, data source and schema requests. A
 * connect stores a CancellationTokenSource under its owner URI and type, so a newer connect or a
 * cancel for the same pair can abandon it, then opens the connection on the thread pool through
 * OpenConnectionAsync. For the default type it also reads the current user and builds the data
 * model. Initialize must run first, because every event goes through the communication manager it
 * stores. Each connect or disconnect is announced by an event, then passed to the registered
 * callbacks.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Management.Omo.DbProviders;
using Oracle.Tools.Shared.DataModel;
using Oracle.Tools.Shared.QueryContainer;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;
using ZalraNia.Services.ConnectionManager.Contracts;
using ZalraNia.Utilities;

namespace ZalraNia.Services.ConnectionManager
{
    /// <summary>
    /// Connects to databases and keeps the connections of the editor's scripts
    /// </summary>
    class ConnectionServiceProvider : IHostedService
    {
        /// <summary>
        /// Built on first use and then shared by every call; Lazy's default mode lets only one
        /// thread run the constructor.
        /// </summary>
        private static readonly Lazy<DbProvider> s_provider = new Lazy<DbProvider>(() => new OracleManagedDataAccessDbProvider());

        // The connections of each owner URI.
        private readonly ConcurrentDictionary<string, ConnectionInfo> m_connections = new ConcurrentDictionary<string, ConnectionInfo>(StringComparer.Ordinal);

        // The connect calls in progress, by owner URI and connection type.
        private readonly ConcurrentDictionary<ConnectCancelTokenHashKey, CancellationTokenSource> m_connectCancellations =
            new ConcurrentDictionary<ConnectCancelTokenHashKey, CancellationTokenSource>();

        /// <summary>
        /// Set by Initialize; SendConnectionCompleteAsync and SendConnectDisconnectAsync send
        /// through it.
        /// </summary>
        private ICommunicationManager m_commManager;

        /// <summary>
        /// Read by SendConnectDisconnectAsync, which starts every callback and awaits them together
        /// with Task.WhenAll.
        /// </summary>
        private readonly List<ConnectionCallbackDelegate> m_connectionCallbacks = new List<ConnectionCallbackDelegate>();

        /// <summary>
        /// Called when an owner URI has connected (connected true) or has lost its connection
        /// </summary>
        public delegate Task ConnectionCallbackDelegate(string ownerUri, bool connected);

        /// <summary>
        /// Registers a service to be told of each connect and disconnect of an owner URI
        /// </summary>
        public void RegisterConnectionCallback(ConnectionCallbackDelegate callback)
        {
            // There is no duplicate check, so a callback registered twice is called twice for each
            // event.
            m_connectionCallbacks.Add(callback);
        }

        /// <summary>
        /// Returns the ADO.NET provider of the given provider type. The program has one provider, the managed one.
        /// </summary>
        public static DbProvider GetProvider(OracleDBProviderType providerType)
        {
            // Whatever type is passed, the same lazily built instance comes back.
            return s_provider.Value;
        }

        /// <summary>
        /// Handlers are registered here and the manager is kept for the events the other methods
        /// send.
        /// </summary>
        public override void Initialize(ICommunicationManager commManager)
        {
            m_commManager = commManager;
            commManager.AddRequestHandler(ConnectionRequest.Request, HandleConnectRequestAsync, true);
            commManager.AddRequestHandler(DisconnectConnectionRequest.Request, HandleDisconnectRequestAsync, true);
            commManager.AddRequestHandler(CancelOnGoingConnectRequests.Request, HandleCancelConnectRequestAsync, true);
            commManager.AddRequestHandler(GetDataSourcesRequest.Request, HandleGetDataSourcesRequestAsync, true);
            commManager.AddRequestHandler(GetSchemasRequest.Request, HandleGetSchemasRequestAsync, true);
            commManager.AddEventListenerHandler(TNSAdminUpdatedEvent.Event, HandleTnsAdminUpdatedEventAsync, true);
        }

        /// <summary>
        /// The keys are copied with ToList before removing. TryRemove means a record a disconnect
        /// has already taken is not closed a second time. No disconnect events are sent during
        /// shutdown.
        /// </summary>
        public override Task<bool> ShutdownAsync()
        {
            Logger.Log("Connection service is shutting down");
            foreach (string ownerUri in m_connections.Keys.ToList())
            {
                ConnectionInfo info;
                if (m_connections.TryRemove(ownerUri, out info))
                {
                    CloseConnections(info);
                }
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns the current schema of the connection of an owner URI, null if it has no connection.
        /// </summary>
        public string GetCurrentUser(string ownerUri)
        {
            ConnectionInfo info;
            // The null check comes first because ConcurrentDictionary throws on a null key.
            return ownerUri != null && m_connections.TryGetValue(ownerUri, out info) ? info.CurrentUser : null;
        }

        /// <summary>
        /// Returns the data model over the default connection of an owner URI, null if it has no connection.
        /// </summary>
        public DataModelConnection GetDataModelConnection(string ownerUri)
        {
            ConnectionInfo info;
            return ownerUri != null && m_connections.TryGetValue(ownerUri, out info) ? info.DataModelConnection : null;
        }

        /// <summary>
        /// Returns the open connection of the given type of an owner URI, opening one with the owner's connection
        /// details if it has none of that type. Returns null if the owner URI is not connected.
        /// </summary>
        public async Task<DbConnection> GetOrOpenConnectionAsync(string ownerUri, string connectionType)
        {
            ConnectionInfo info;
            if (ownerUri == null || !m_connections.TryGetValue(ownerUri, out info))
            {
                Logger.Log(string.Format(LocalizedResources.ConnectionDoesNotExist, ownerUri));
                return null;
            }

            // A null type means the default connection, as in the request handlers.
            connectionType = connectionType ?? ConnectionUsageType.Default;
            DbConnection connection;
            // A stored connection that is no longer Open is taken out and disposed, and a new one
            // is opened in its place. For example, a broken "Default" connection is replaced on
            // the next call rather than handed back.
            if (info.ConnInfoStorage.GetAConnectionBasedOnType(connectionType, out connection))
            {
                if (connection.State == ConnectionState.Open)
                {
                    return connection;
                }
                info.ConnInfoStorage.RemoveDBConnection(connectionType);
                connection.Dispose();
            }

            // CancellationToken.None is passed, so a cancel request cannot stop this reopening; an
            // open failure propagates to the caller.
            connection = await OpenConnectionAsync(info.ConnInfoStorage, CancellationToken.None);
            info.ConnInfoStorage.AddDBConnection(connectionType, connection);
            return connection;
        }

        /// <summary>
        /// Sends the ConnectionComplete event in every case, with a summary or an error, before the
        /// boolean result. On success it also sends the connect/disconnect event and runs the
        /// callbacks.
        /// </summary>
        internal async Task<bool> HandleConnectRequestAsync(IContext<bool> context, ConnectRequestParameters connectParams)
        {
            Logger.Log("Processing connect request");
            bool connected = false;
            string errMsg = null;
            // An invalid request gets an error completion and false, without registering a
            // cancellation source.
            if (connectParams == null || !connectParams.Validate(out errMsg))
            {
                errMsg = connectParams == null ? LocalizedResources.ErrorConnectionServiceNullRequestParams : errMsg;
                await SendConnectionCompleteAsync(new ConnectionCompleteRequestParameters
                {
                    Uri = connectParams?.OwnerUri,
                    windowUri = connectParams?.WindowUri,
                    ErrorMessage = errMsg
                });
                await context.SendResultAsync(false);
                return false;
            }

            string connectionType = connectParams.Type ?? ConnectionUsageType.Default;
            var cancelKey = new ConnectCancelTokenHashKey { Uri = connectParams.OwnerUri, Type = connectionType };
            var cancelTokenSrc = new CancellationTokenSource();
            CancellationTokenSource previous = null;
            // If a connect for the same URI and type is still running, its source is replaced and
            // then cancelled. Only the latest attempt finishes, and the older one ends in the
            // OperationCanceledException branch.
            m_connectCancellations.AddOrUpdate(cancelKey, cancelTokenSrc, (key, old) => { previous = old; return cancelTokenSrc; });
            previous?.Cancel();

            var complete = new ConnectionCompleteRequestParameters
            {
                Uri = connectParams.OwnerUri,
                windowUri = connectParams.WindowUri,
                Type = connectionType
            };
            try
            {
                // This may close the owner's old record and announce its disconnect when the new
                // details differ.
                ConnectionInfo info = await GetConnectionInfoForAsync(connectParams);
                DbConnection connection = await OpenConnectionAsync(info.ConnInfoStorage, cancelTokenSrc.Token);

                // The old connection of this type is closed only after the new one has opened, so
                // a failed open leaves the existing connection usable.
                CloseConnection(info.ConnInfoStorage, connectionType);
                info.ConnInfoStorage.AddDBConnection(connectionType, connection);
                info.CancelTokenSrc = cancelTokenSrc;
                info.Disconnected = false;
                // Only the default type reads the current user and builds the data model. Other
                // types leave those values as the record already had them.
                if (connectionType == ConnectionUsageType.Default)
                {
                    info.CurrentUser = ExecuteScalarString(connection, ConnectionSQLList.CurrentUserSQL);
                    info.DataModelConnection = new DataModelConnection(connection, GetProvider(OracleDBProviderType.Managed));
                }
                // The record is published only after a successful open. When the record was
                // reused, this writes back the same object.
                m_connections[connectParams.OwnerUri] = info;

                ConnectionBriefInfo summary = GetSummary(info.ConnInfoStorage);
                string currentSchema = info.ConnInfoStorage.ConnectionProperties.CurrentSchema;
                complete.ConnectionSummary = summary;
                complete.ConnectionId = info.ConnInfoStorage.ConnectionId.ToString();
                // Falls back to the user read by CurrentUserSQL when the properties name no
                // current schema.
                complete.currentSchema = string.IsNullOrEmpty(currentSchema) ? info.CurrentUser : currentSchema;
                connected = true;

                await SendConnectionCompleteAsync(complete);
                await SendConnectDisconnectAsync(info, true, summary);
                // Set only after the events and every callback have completed.
                info.NotifiedSubscribers = true;
            }
            catch (OperationCanceledException)
            {
                Logger.Log("Connect request cancelled");
                complete.ErrorMessage = LocalizedResources.ErrorConnectionServiceCancelledConnection;
                await SendConnectionCompleteAsync(complete);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // The provider turns the exception into its database error number for the client.
                complete.ErrorNumber = GetProvider(OracleDBProviderType.Managed).GetDbProviderExceptionNumber(ex);
                complete.ErrorMessage = ex.Message;
                await SendConnectionCompleteAsync(complete);
            }
            finally
            {
                // The pair overload removes the entry only while it still holds this source, so a
                // newer connect's source is left in place.
                m_connectCancellations.TryRemove(new KeyValuePair<ConnectCancelTokenHashKey, CancellationTokenSource>(cancelKey, cancelTokenSrc));
            }

            await context.SendResultAsync(connected);
            return connected;
        }

        internal async Task<bool> HandleDisconnectRequestAsync(IContext<bool> context, DisconnectRequestParameters disconnectParams)
        {
            Logger.Log("Processing disconnect request");
            bool disconnected = false;
            ConnectionInfo info;
            // A non-default type closes just that connection, keeps the record and sends no event.
            // The default type removes the whole record, closes all its connections and announces
            // the disconnect.
            if (disconnectParams.Validate() && m_connections.TryGetValue(disconnectParams.uri, out info))
            {
                string connectionType = disconnectParams.Type ?? ConnectionUsageType.Default;
                // A connect still in progress for this URI and type is cancelled first, so it
                // cannot install a connection after the disconnect.
                CancelConnect(disconnectParams.uri, connectionType);

                if (connectionType != ConnectionUsageType.Default)
                {
                    disconnected = CloseConnection(info.ConnInfoStorage, connectionType);
                }
                else if (m_connections.TryRemove(disconnectParams.uri, out info))
                {
                    CloseConnections(info);
                    // Marks the removed record for anything still holding a reference to it.
                    info.Disconnected = true;
                    disconnected = true;
                    await SendConnectDisconnectAsync(info, false, GetSummary(info.ConnInfoStorage));
                }
            }
            else
            {
                Logger.Log(LocalizedResources.CouldnotFindConnection);
            }

            await context.SendResultAsync(disconnected);
            return disconnected;
        }

        internal async Task<bool> HandleCancelConnectRequestAsync(IContext<bool> context, CancelConnectRequestParameters cancelParams)
        {
            Logger.Log("Processing cancel connect request");
            // True only when the parameters are valid and a connect was in progress for that URI
            // and type.
            bool cancelled = cancelParams.Validate() && CancelConnect(cancelParams.Uri, cancelParams.Type ?? ConnectionUsageType.Default);
            await context.SendResultAsync(cancelled);
            return cancelled;
        }

        internal async Task<GetDataSourcesResponse> HandleGetDataSourcesRequestAsync(IContext<GetDataSourcesResponse> context, GetDataSourcesRequestParameters dataSourcesParams)
        {
            Logger.Log("Processing get data sources request");
            // An empty location falls back through GetTnsAdmin(null): the configured folder, then
            // TNS_ADMIN. The response echoes the requested Location, not the one resolved here.
            string location = string.IsNullOrEmpty(dataSourcesParams.Location) ? GetTnsAdmin(null) : dataSourcesParams.Location;
            var response = new GetDataSourcesResponse
            {
                dataSources = new List<string>(),
                Location = dataSourcesParams.Location,
                WindowUri = dataSourcesParams.WindowUri,
                OwnerUri = dataSourcesParams.OwnerUri,
                ExecutionId = dataSourcesParams.ExecutionId
            };
            if (!string.IsNullOrEmpty(location))
            {
                // A folder gets the TNSNamesDotOra file name appended; any other value is used as
                // the file path itself.
                string file = Directory.Exists(location) ? Path.Combine(location, Constants.TNSNamesDotOra) : location;
                Hashtable dataSources = GetProvider(OracleDBProviderType.Managed).GetDbProviderDataSources(file);
                if (dataSources != null)
                {
                    // Aliases are sorted ordinally and ignoring case, so "orcl", "DEV", "Prod"
                    // come out as DEV, orcl, Prod.
                    response.dataSources.AddRange(dataSources.Keys.Cast<string>().OrderBy(alias => alias, StringComparer.OrdinalIgnoreCase));
                }
            }

            await context.SendResultAsync(response);
            return response;
        }

        internal async Task<GetSchemasResponse> HandleGetSchemasRequestAsync(IContext<GetSchemasResponse> context, GetSchemasRequestParameters schemasParams)
        {
            Logger.Log("Processing get schemas request");
            var response = new GetSchemasResponse
            {
                WindowUri = schemasParams.WindowUri,
                OwnerUri = schemasParams.OwnerUri,
                ExecutionId = schemasParams.ExecutionId
            };
            string errMsg;
            // Builds connect parameters only to reuse their validation; nothing is added to the
            // connection map.
            var connectParams = new ConnectRequestParameters { OwnerUri = schemasParams.OwnerUri, ConnectionAttributes = schemasParams.ConnectionAttributes };
            if (!connectParams.Validate(out errMsg))
            {
                response.ErrorMessage = errMsg;
            }
            else
            {
                try
                {
                    var storage = new OracleConnectionInfoStorage(schemasParams.OwnerUri, schemasParams.WindowUri, schemasParams.ConnectionAttributes);
                    // The connection is temporary and disposed by the using block. It is never
                    // stored or announced.
                    using (DbConnection connection = await OpenConnectionAsync(storage, CancellationToken.None))
                    {
                        response.UserIdUsedToConnect = ExecuteScalarString(connection, ConnectionSQLList.m_ConnectedUser);
                        response.Schemas = new List<string>();
                        using (DbCommand command = GetProvider(OracleDBProviderType.Managed).CreateDbProviderCommand(ConnectionSQLList.SchemasSQL, connection))
                        using (DbDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                response.Schemas.Add(reader.GetString(0));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    // A failure leaves Schemas null rather than empty, which tells it apart from a
                    // user with no schemas.
                    response.Schemas = null;
                    response.ErrorMessage = ex.Message;
                }
            }

            await context.SendResultAsync(response);
            return response;
        }

        internal Task HandleTnsAdminUpdatedEventAsync(IContext context, TNSAdminUpdatedEventParams tnsParams)
        {
            // Only the settings change; connections already open keep their old locations, and
            // later opens read the new ones through GetTnsAdmin and GetWalletLocation.
            if (tnsParams != null && tnsParams.Updated)
            {
                Logger.Log("TNS admin or wallet location updated");
                ServerConfig.Instance.Connection.UpdateSettings(new ConnectionSettings
                {
                    ConfigFilesLocation = tnsParams.TnsAdmin,
                    WalletFileLocation = tnsParams.WalletFileLocation
                });
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns the connection record to use for a connect request: the owner's record if it connects with
        /// the same details, otherwise a new one (the owner's old connections are closed).
        /// </summary>
        private async Task<ConnectionInfo> GetConnectionInfoForAsync(ConnectRequestParameters connectParams)
        {
            ConnectionInfo info;
            if (m_connections.TryGetValue(connectParams.OwnerUri, out info))
            {
                // Comparable details keep the existing record, together with its connections of
                // other types.
                if (info.ConnInfoStorage.ConnectionProperties.IsComparableTo(connectParams.ConnectionAttributes))
                {
                    return info;
                }
                // TryRemove guards against a disconnect that removed the record meanwhile. The old
                // connections are closed and the disconnect announced before a fresh record
                // replaces it.
                if (m_connections.TryRemove(connectParams.OwnerUri, out info))
                {
                    CloseConnections(info);
                    await SendConnectDisconnectAsync(info, false, GetSummary(info.ConnInfoStorage));
                }
            }
            return new ConnectionInfo
            {
                ConnInfoStorage = new OracleConnectionInfoStorage(connectParams.OwnerUri, connectParams.WindowUri, connectParams.ConnectionAttributes)
            };
        }

        /// <summary>
        /// Opens a connection with the details of a connection storage. A cancellation abandons the opening
        /// (the connection is closed when its opening ends) and raises OperationCanceledException.
        /// </summary>
        private static async Task<DbConnection> OpenConnectionAsync(OracleConnectionInfoStorage storage, CancellationToken token)
        {
            ConnectionProperties properties = storage.ConnectionProperties;
            DbProvider provider = GetProvider(OracleDBProviderType.Managed);
            string connectionString = storage.BuildConnectionString(properties);
            DbConnection connection = storage.UseConnectionString
                ? provider.CreateDbProviderConnection(connectionString, GetTnsAdmin(properties), GetWalletLocation(properties))
                : provider.CreateDbProviderConnection(connectionString, storage.DBCredential, GetTnsAdmin(properties), GetWalletLocation(properties));

            // Checked before the open starts, so an already cancelled token opens nothing.
            token.ThrowIfCancellationRequested();
            // Open is synchronous, so it runs on the thread pool, where the await can race it
            // against cancellation.
            Task open = Task.Run(() => connection.Open());
            // An infinite delay that completes, as cancelled, only when the token is cancelled.
            Task cancelled = Task.Delay(Timeout.Infinite, token);
            if (await Task.WhenAny(open, cancelled) != open)
            {
                // The abandoned open keeps running. The continuation disposes the connection once
                // it finishes, whether it succeeded or failed.
                _ = open.ContinueWith(t => connection.Dispose(), TaskScheduler.Default);
                throw new OperationCanceledException(token);
            }
            // An open that fails is disposed, and the original exception is rethrown.
            try
            {
                await open;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        private bool CancelConnect(string ownerUri, string connectionType)
        {
            CancellationTokenSource cancelTokenSrc;
            // Removing the source means the connect's own finally block then finds nothing to
            // remove.
            if (m_connectCancellations.TryRemove(new ConnectCancelTokenHashKey { Uri = ownerUri, Type = connectionType }, out cancelTokenSrc))
            {
                cancelTokenSrc.Cancel();
                return true;
            }
            return false;
        }

        private static void CloseConnections(ConnectionInfo info)
        {
            // A snapshot is disposed because the storage's collection is cleared right after.
            foreach (DbConnection connection in info.ConnInfoStorage.AllConnections.ToList())
            {
                connection.Dispose();
            }
            info.ConnInfoStorage.RemoveAllDBConnections();
            // The credential is disposed as well, since the record is being dropped.
            info.ConnInfoStorage.DBCredential?.Dispose();
        }

        // Takes the connection of a type out of a connection storage and closes it; false if it had none.
        private static bool CloseConnection(OracleConnectionInfoStorage storage, string connectionType)
        {
            DbConnection connection;
            if (!storage.GetAConnectionBasedOnType(connectionType, out connection))
            {
                return false;
            }
            storage.RemoveDBConnection(connectionType);
            connection.Dispose();
            return true;
        }

        // The TNS admin folder of a connection: its own, else the one of the settings, else TNS_ADMIN.
        internal static string GetTnsAdmin(ConnectionProperties properties)
        {
            // For example, an empty TnsAdmin and no configured folder yield the TNS_ADMIN
            // environment variable, which may itself be null.
            string tnsAdmin = properties?.TnsAdmin;
            if (string.IsNullOrEmpty(tnsAdmin))
            {
                tnsAdmin = ServerConfig.Instance.Connection.ConfigFilesLocation;
            }
            return string.IsNullOrEmpty(tnsAdmin) ? Environment.GetEnvironmentVariable("TNS_ADMIN") : tnsAdmin;
        }

        internal static string GetWalletLocation(ConnectionProperties properties)
        {
            // Unlike GetTnsAdmin, there is no environment variable fallback; the result can be
            // null.
            string walletLocation = properties?.WalletLocation;
            return string.IsNullOrEmpty(walletLocation) ? ServerConfig.Instance.Connection.WalletFileLocation : walletLocation;
        }

        private static ConnectionBriefInfo GetSummary(OracleConnectionInfoStorage storage)
        {
            IConnectionBrief brief = storage.ConnectionProperties;
            // In connection-string mode, the user and data source are parsed from the string; the
            // password, proxy user and privilege it yields are discarded.
            if (storage.UseConnectionString && !string.IsNullOrEmpty(storage.ConnectionProperties.ConnectionString))
            {
                string userId, proxyUserId, password, dbaPrivilege, dataSource;
                GetProvider(OracleDBProviderType.Managed).GetConnectionInfoFromConnectionString(storage.ConnectionProperties.ConnectionString,
                    out userId, out proxyUserId, out password, out dbaPrivilege, out dataSource);
                return new ConnectionBriefInfo { DataSource = dataSource, UserID = userId };
            }
            return new ConnectionBriefInfo { DataSource = brief.DataSource, UserID = brief.UserID };
        }

        private static string ExecuteScalarString(DbConnection connection, string sql)
        {
            using (DbCommand command = GetProvider(OracleDBProviderType.Managed).CreateDbProviderCommand(sql, connection))
            {
                // Null when there is no row, the value is DBNull, or it is not a string.
                return command.ExecuteScalar() as string;
            }
        }

        private Task SendConnectionCompleteAsync(ConnectionCompleteRequestParameters complete)
        {
            return m_commManager.SendEventToChannelAsync(ConnectionCompleteEvent.Event, complete);
        }

        /// <summary>
        /// Sends the event first, then awaits all the callbacks with the owner URI and the
        /// connected flag.
        /// </summary>
        private async Task SendConnectDisconnectAsync(ConnectionInfo info, bool connected, ConnectionBriefInfo summary)
        {
            await m_commManager.SendEventToChannelAsync(dbConnectDisconnectEvent.Event, new dbConnectDisconnectEventParams
            {
                OwnerUri = info.ConnInfoStorage.OwnerUri,
                Connected = connected,
                UserId = summary.UserID,
                DataSource = summary.DataSource,
                DbaPrivilege = info.ConnInfoStorage.ConnectionProperties.DBAPrivilege,
                ShowMessage = true,
                connectionId = info.ConnInfoStorage.ConnectionId.ToString()
            });
            await Task.WhenAll(m_connectionCallbacks.Select(callback => callback(info.ConnInfoStorage.OwnerUri, connected)));
        }
    }
}
