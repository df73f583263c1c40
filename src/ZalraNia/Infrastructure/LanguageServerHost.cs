namespace ZalraNia.Infrastructure
{
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    
    using Contract;
    using Localization;
    using Services.Workspace;


    internal class LanguageServerHost : ServerBase
    {
        #region singleton

        private static readonly Lazy<LanguageServerHost> instance = new Lazy<LanguageServerHost>(() => new LanguageServerHost());
        public static LanguageServerHost Instance
        {
            get
            {
                return instance.Value;
            }
        }

        /// <summary>
        /// The communicator is built once, here, for stdio with JSON-RPC and UTF-8.
        /// </summary>
        private LanguageServerHost() : base(Factory.GetCommunicator(TransportType.STDIO_PIPE, MessageFormat.JSONRPC, Encoding.UTF8, null))
        {
        }

        #endregion

        /// <summary>
        /// Synchronization context to be used for all messages communicated with the client
        /// </summary>
        private SynchronizationContext serverOwner;
        
        /// <summary>
        /// Registry of all the services built for the extension - This is where the Code Completion, Code Navigation etc come into play
        /// </summary>
        internal IServiceRegistry ServiceRegistry;

        #region public members

        private bool Initialized { get; set; }

        /// <summary>
        /// Initializes the LSP Server.
        /// </summary>
        public void Initialize()
        {
            // Initialized is set only at the end, so if a step throws, a later call repeats every
            // step, including the += subscriptions.
            if (!Initialized)
            {
                // Initialize the threading mechanism
                this.serverOwner = SynchronizationContext.Current;

                // Configure localized resources
                LocalizedResources.Configure(ServerConfig.Instance.General.Culture);
                
                // register all the "listeners"
                ServerConfig.OnLocaleChange += LocalizedResources.HandleLocaleChanged;
                // Raised by ServerConfig.Update after a configuration change from the client.
                ServerConfig.OnLoggingOptionsChange += Logger.HandleLogOptionsChanged;

                Logger.Log(string.Format("Initializing Communicator:For  IO-{0} , Message Format-{1} and encoding handler {2}...",
                                                                        ServerConfig.Instance.General.Transport,
                                                                        ServerConfig.Instance.General.MesageFormat,
                                                                        ServerConfig.Instance.General.MessageEncoding));
                Logger.Log("Initializing Service registry and service manager...");
                base.Initialize();


                //All service plugin registration will begin here.
                this.ServiceRegistry = Factory.GetServiceRegistry();
                this.ServiceRegistry.Initialize(this);

                // Initialize connection-specific Handlers
                InitiaizeAdditional();

                //Register handler to update configuration when workspace service receives a config change event
                WorkspaceService workspaceService = Factory.GetServiceRegistry().GetService<WorkspaceService>();

                // Without the workspace service, configuration changes from the client are not
                // applied; only a warning is logged.
                if (workspaceService != null)
                {
                    workspaceService.RegisterConfigChangeCallback(ConfigurationChangedNotificationProcessorAsync);
                }
                else
                {
                    Logger.Warning("Could not find workspace service to register Config change callback");
                }

                // Add Request and Response Handlers to this class.  To be picked up by Services as needed.
                this.AddRequestHandler<dynamic, dynamic>(ShutdownRequest.Request, HandleShutdownRequestAsync);
                this.AddRequestHandler<InitializeRequest, InitializeResult>(InitializeRequest.Request, HandleInitializeRequestAsync);
                this.AddRequestHandler<CapabilitiesRequest, CapabilitiesResult>(CapabilitiesRequest.Request, HandleCapabilitiesRequestAsync);

                // Add event listeners to this class.  To be picked up by Services as needed
                this.AddEventListenerHandler<InitializationEvent>(InitializationEvent.Event, this.HandleInitializationEvent);

                Initialized = true; 
            }
        }

        /// <summary>
        /// Accepts the event and does nothing.
        /// </summary>
        private Task HandleInitializationEvent(IContext arg1, InitializationEvent arg2)
        {
            return Task.CompletedTask;
        }

        internal async Task<InitializeResult> HandleInitializeRequestAsync(IContext<InitializeResult> context, InitializeRequest initializeParams)
        {
            // Services handle the initialize request before the result is sent, so the client
            // receives capabilities only after they finish.
            await this.ServiceRegistry.ServerInitializeRequestPropogatorAsync(initializeParams);

            InitializeResult tmpresult = new InitializeResult
            {
                Capabilities = GetServerCapabilities()
            };

            await context.SendResultAsync(tmpresult);

            return tmpresult;
        }

        /// <summary>
        /// Answers the capabilities/list request with the capabilities given to initialize
        /// </summary>
        internal async Task<CapabilitiesResult> HandleCapabilitiesRequestAsync(IContext<CapabilitiesResult> context, CapabilitiesRequest capabilitiesParams)
        {
            CapabilitiesResult result = new CapabilitiesResult { Capabilities = GetServerCapabilities() };
            await context.SendResultAsync(result);
            return result;
        }

        /// <summary>
        /// Shared by initialize and capabilities/list so both report the same set: incremental text
        /// sync, completion triggered by ".", and document symbols, with the other listed providers
        /// off.
        /// </summary>
        private static ServerCapabilities GetServerCapabilities()
        {
            return new ServerCapabilities
            {
                TextDocumentSync = TextDocumentSyncKind.Incremental,
                DefinitionProvider = false,
                ReferencesProvider = false,
                DocumentFormattingProvider = false,
                DocumentRangeFormattingProvider = false,
                DocumentHighlightProvider = false,
                HoverProvider = false,
                CompletionProvider = new CompletionOptions { TriggerCharacters = new[] { "." } },
                DocumentSymbolProvider = true,
                WorkspaceSymbolProvider = false
            };
        }


        /// <summary>
        /// Shuts down all services and acknowledges the shutdown request
        /// </summary>
        /// <param name="context"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private async Task<dynamic> HandleShutdownRequestAsync(IContext<dynamic> context, dynamic args)
        {
            // wait for all the services to stop
            List<Task<bool>> serviceShutdownTasks = this.ServiceRegistry.Services.Select(service => Task.Run(() =>
            {
                // Each service shutdown is started on the thread pool, so the services shut down
                // in parallel rather than one after another.
                return service.ShutdownAsync();
            })).ToList();

            // Waits at most 1000 ms. Services still running after that are not awaited, and the
            // acknowledgement is sent anyway.
            await Task.WhenAny(Task.WhenAll(serviceShutdownTasks), Task.Delay(1000));

            // shutdown the host            
            await context.SendResultAsync(true);

            return Task.FromResult(true);
        }

        /// <summary>
        /// Initializes the components of the language server that are connection-specific 
        /// </summary>
        protected virtual void InitiaizeAdditional()
        {

        }

        #endregion

        #region Event processors

        /// <summary>
        /// Applies the configuration received from the client
        /// </summary>
        /// <param name="newConfig"></param>
        /// <param name="oldConfig"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public async Task ConfigurationChangedNotificationProcessorAsync(OracleLangServerSettings newConfig,
                                                                         OracleLangServerSettings oldConfig,
                                                                         IContext context)
        {
            // Exceptions from applying the new settings are logged and not passed on, so no error
            // reaches the client from here. Only the logging and query sections of newConfig are
            // applied.
            try
            {
                Logger.Log("process the configuration change event received from client");

                ServerConfig.Update(newConfig);

                await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                Logger.Log("Configuration change event processed");
            }
        }

        #endregion
    }
}
