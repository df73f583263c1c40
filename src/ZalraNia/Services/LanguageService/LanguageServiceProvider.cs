using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.Intellisense;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Services.ConnectionManager;
using ZalraNia.Services.ConnectionManager.Contracts;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.Workspace;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.LanguageService
{
    /// <summary>
    /// Offers completion from the metadata of the connected database. When a script connects, the metadata of its
    /// connection is fetched and sent to the editor (intellisense/* events); textDocument/completion asks the
    /// database for the members of the object before the cursor.
    /// </summary>
    class LanguageServiceProvider : IHostedService
    {
        // What is kept for each connected script, by owner URI.
        private readonly ConcurrentDictionary<string, ScriptMetadataCache> m_scripts = new ConcurrentDictionary<string, ScriptMetadataCache>(StringComparer.Ordinal);

        /// <summary>
        /// Set in Initialize and passed to FetchObjectsAsync by every fetch.
        /// </summary>
        private ICommunicationManager m_commManager;

        /// <summary>
        /// Looked up from the registry on every use rather than stored.
        /// </summary>
        private ConnectionServiceProvider ConnectionService => Factory.GetServiceRegistry().GetService<ConnectionServiceProvider>();

        private WorkspaceService WorkspaceService => Factory.GetServiceRegistry().GetService<WorkspaceService>();

        public override void Initialize(ICommunicationManager commManager)
        {
            m_commManager = commManager;
            commManager.AddRequestHandler(CompletionRequest.Type, HandleCompletionRequestAsync, true);
            ConnectionService?.RegisterConnectionCallback(ConnectionChangedAsync);
            WorkspaceService?.RegisterTextDocOpenCallback(DocumentOpenedAsync);
            WorkspaceService?.RegisterTextDocCloseCallback(DocumentClosedAsync);
        }

        public override Task<bool> ShutdownAsync()
        {
            // Keys of a ConcurrentDictionary is a snapshot, so Forget can remove entries while
            // this loop runs.
            foreach (string ownerUri in m_scripts.Keys)
            {
                Forget(ownerUri);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// A script connected (its metadata is fetched anew) or lost its connection (the fetch stops)
        /// </summary>
        internal Task ConnectionChangedAsync(string ownerUri, bool connected)
        {
            // Always forgets first. A reconnect therefore cancels the old fetch, and StartFetch's
            // TryAdd finds no entry and starts afresh with the new user.
            Forget(ownerUri);
            if (connected)
            {
                StartFetch(ownerUri);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// A script that is connected but has no metadata yet (it was connected before the editor opened it) gets it
        /// </summary>
        internal Task DocumentOpenedAsync(PLSQLScriptFile fileOpened, IContext context)
        {
            // StartFetch does nothing for a script with no current user or with an entry already,
            // so opening such a script starts no fetch.
            StartFetch(fileOpened.FileUri);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The metadata of a closed script is dropped
        /// </summary>
        internal Task DocumentClosedAsync(PLSQLScriptFile fileClosed, IContext context)
        {
            Forget(fileClosed.FileUri);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the metadata of a script's connection and fetches it in the background: the schema list, the
        /// objects, columns and public synonyms, then intellisense/ready
        /// </summary>
        private void StartFetch(string ownerUri)
        {
            // TryAdd lets the first caller win. A second StartFetch for the same URI returns
            // without a second fetch while the entry exists.
            var cache = new ScriptMetadataCache { ConnectedUser = ConnectionService?.GetCurrentUser(ownerUri) };
            if (cache.ConnectedUser == null || !m_scripts.TryAdd(ownerUri, cache))
            {
                return;
            }

            // The entry is in m_scripts before FetchTask is set. Readers treat a null FetchTask as
            // finished.
            cache.FetchTask = Task.Run(async () =>
            {
                try
                {
                    DbConnection connection = await ConnectionService.GetOrOpenConnectionAsync(ownerUri, ConnectionUsageType.LanguageService);
                    cache.Metadata = new IntellisenseMetadata(ConnectionServiceProvider.GetProvider(OracleDBProviderType.Managed), cache.ConnectedUser,
                        ownerUri, UtilsBase.GetDBVersion(connection.ServerVersion));
                    cache.Metadata.AddIntelliseFechRequestToList(false, new IntelliSenseRequest { Schema = cache.ConnectedUser, ConnectedUser = true, DataToFetch = DataToFetch.All });
                    Logger.Log("Fetching intellisense metadata of " + ownerUri, "StartFetch");
                    await cache.Metadata.FetchObjectsAsync(connection, m_commManager);
                }
                catch (Exception ex)
                {
                    // A failed fetch is only logged and the entry stays. If it failed before
                    // Metadata was set, completion answers empty until the connection changes.
                    Logger.Log(ex);
                }
            });
        }

        private void Forget(string ownerUri)
        {
            if (m_scripts.TryRemove(ownerUri, out ScriptMetadataCache cache))
            {
                Logger.Log("Stopping intellisense metadata of " + ownerUri, "Forget");
                // Metadata is null while the fetch has not built it yet. Then there is nothing to
                // cancel.
                cache.Metadata?.CancelQueryExecution();
            }
        }

        /// <summary>
        /// Answers textDocument/completion: after "name." the members of the object name (in the connected schema,
        /// else a public synonym) or the objects of the schema name; after "schema.name." the members of schema.name;
        /// elsewhere the objects of the connected schema. Empty for a script without connection.
        /// </summary>
        internal Task<List<CompletionItem>> HandleCompletionRequestAsync(IContext<List<CompletionItem>> context, TextDocumentPositionParams position)
        {
            return Requests.AnswerAsync(context, async () =>
            {
                string ownerUri = position.TextDocument.Uri;
                PLSQLScriptFile document = WorkspaceService?.Workspace?.GetExistingFile(ownerUri);
                if (document == null || !m_scripts.TryGetValue(ownerUri, out ScriptMetadataCache cache))
                {
                    return new List<CompletionItem>();
                }
                // Completion waits for the whole initial fetch, so the first request after
                // connecting can take as long as the fetch.
                await (cache.FetchTask ?? Task.CompletedTask);
                var (schema, obj, subObject, terminator, _) = DocumentLangServiceInfo.GetTokens(document,
                    new TokenRequestParameter { Line = position.Position.Line, Column = position.Position.Character, Source = TokenSource.AutoComplete });
                return await GetCompletionItemsAsync(ownerUri, cache, schema, obj, subObject, terminator);
            }, ex => new List<CompletionItem>());
        }

        private async Task<List<CompletionItem>> GetCompletionItemsAsync(string ownerUri, ScriptMetadataCache cache, string schema, string obj, string subObject,
            TokenTerminator terminator)
        {
            DbConnection connection = await ConnectionService.GetOrOpenConnectionAsync(ownerUri, ConnectionUsageType.LanguageService);
            if (connection == null || cache.Metadata == null)
            {
                return new List<CompletionItem>();
            }

            // No trailing dot, or no name before it: objects of the connected schema.
            if (terminator != TokenTerminator.EndWithDOT || obj == null)
            {
                return await cache.Metadata.GetObjectsAsync(new FetchMultipleObjectsRequestParameter { URI = ownerUri, Schema = cache.ConnectedUser }, connection);
            }

            if (schema != null)
            {
                return await cache.Metadata.GetObjectsAsync(obj, subObject, schema, SchemaObjectType.Invalid, connection);
            }

            // A name without a schema is tried in order as an object of the connected user, as a
            // public synonym, and as a schema name. The first non-empty answer wins.
            List<CompletionItem> items = await cache.Metadata.GetObjectsAsync(obj, subObject, cache.ConnectedUser, SchemaObjectType.Invalid, connection);
            if (items.Count == 0)
            {
                items = await cache.Metadata.GetObjectsAsync(obj, subObject, "PUBLIC", SchemaObjectType.Invalid, connection);
            }
            if (items.Count == 0)
            {
                items = await cache.Metadata.GetObjectsAsync(new FetchMultipleObjectsRequestParameter { URI = ownerUri, Schema = obj }, connection);
            }
            return items;
        }
    }
}
