/*
 * Keeps an in-memory set of open PL/SQL script files in step with the editor and passes each
 * change on to subscribing services. Initialize creates the Workspace and hooks four protocol
 * notifications to the processor methods, and other services subscribe through the Register
 * methods. Open, change and close notifications skip git: URIs, update the Workspace, then invoke
 * every matching subscriber together through Task.WhenAll. A configuration change only forwards
 * the new and current settings. Each processor catches and logs its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.Services.Workspace.Contracts;

namespace ZalraNia.Services.Workspace
{

    class WorkspaceService : IHostedService
    { 
        /// <summary>
        /// Creating all four subscriber lists here, not in Initialize, lets other services register
        /// callbacks before or after the handlers are hooked up.
        /// </summary>
        public WorkspaceService()
        {
            WorkSpaceConfigChangeCallbacksList = new List<WorkSpaceConfigChangeCallbackDelegate>();
            TextDocChangeCallbacksList = new List<TextDocChangeCallbackDelegate>();
            TextDocOpenCallbacksList = new List<TextDocOpenCallBackDelegate>();
            TextDocCloseCallbacksList = new List<TextDocCloseCallbackDelegate>();
        }

        /// <summary>
        /// Matched case-sensitively by IsGITBasedURIScheme, so only a lowercase git: prefix makes
        /// the document processors ignore a notification.
        /// </summary>
        private const string GitScheme = "git:";
        
        public virtual Workspace Workspace { get; internal set; }

        private List<TextDocOpenCallBackDelegate> TextDocOpenCallbacksList { get; set; }

        private List<TextDocCloseCallbackDelegate> TextDocCloseCallbacksList { get; set; }

        private List<TextDocChangeCallbackDelegate> TextDocChangeCallbacksList { get; set; }

        private List<WorkSpaceConfigChangeCallbackDelegate> WorkSpaceConfigChangeCallbacksList { get; set; }

        /// <summary>
        /// Each registration binds a notification type, whose method name is fixed in its contract
        /// class, to one processor method of this service.
        /// </summary>
        public override void Initialize(ICommunicationManager serviceHost)
        {
            Workspace = new Workspace();
            
            serviceHost.AddEventListenerHandler(DidChangeTextDocumentNotification.Type, DidChangeTextDocumentNotificationProcessorAsync, true);
                
            serviceHost.AddEventListenerHandler(DidOpenTextDocumentNotification.Type, DidOpenTextDocumentNotificationProcessorAsync, true);
                
            serviceHost.AddEventListenerHandler(DidCloseTextDocumentNotification.Type, DidCloseTextDocumentNotificationProcessorAsync, true);
            
            serviceHost.AddEventListenerHandler(DidChangeConfigurationNotification.Type, DidChangeConfigurationNotificationProcessorAsync, true);            
        }

        /// <summary>
        /// Only records the client's root path; when Initialize has not run or shutdown has already
        /// cleared the Workspace, the path is dropped without error.
        /// </summary>
        public override async Task InitializeRequestHandler(InitializeRequest initRequest)
        {
            Logger.Log("Initializing Workspace manager");
            if (Workspace != null)
            {                                
                Workspace.WorkspacePath = initRequest.RootPath;
            }
            await Task.FromResult(0);
            Logger.Log("Workspace manager Initialized");
        }
      
        /// <summary>
        /// Disposes the Workspace once and nulls it, so a second call does nothing further; it
        /// returns true in every case.
        /// </summary>
        public override async Task<bool> ShutdownAsync()
        {
            Logger.Log("Workspace manager is shutting");
            if (Workspace != null)
            {
                Workspace.Dispose();
                Workspace = null;
            }
            await Task.FromResult(true);
            Logger.Log("Workspace manager has shut down");
            return true;
        }

        /// <summary>
        /// Appends without a duplicate check, so a delegate registered twice is invoked twice for
        /// each open.
        /// </summary>
        public void RegisterTextDocOpenCallback(TextDocOpenCallBackDelegate task)
        {
            TextDocOpenCallbacksList.Add(task);
        }

        public void RegisterTextDocCloseCallback(TextDocCloseCallbackDelegate task)
        {
            TextDocCloseCallbacksList.Add(task);
        }

        public void RegisterTextDocChangeCallback(TextDocChangeCallbackDelegate task)
        {
            TextDocChangeCallbacksList.Add(task);
        }

        public void RegisterConfigChangeCallback(WorkSpaceConfigChangeCallbackDelegate task)
        {
            WorkSpaceConfigChangeCallbacksList.Add(task);
        }

        public delegate Task TextDocChangeCallbackDelegate(PLSQLScriptFile[] filesChanged, IContext context);

        public delegate Task TextDocCloseCallbackDelegate(PLSQLScriptFile fileClosed, IContext context);

        public delegate Task TextDocOpenCallBackDelegate(PLSQLScriptFile fileOpened, IContext context);

        public delegate Task WorkSpaceConfigChangeCallbackDelegate(OracleLangServerSettings newConfig, OracleLangServerSettings oldConfig, IContext context);

        internal async Task DidChangeTextDocumentNotificationProcessorAsync(IContext context, DidChangeTextDocumentParams textChangeParams)
        {
            try
            {
                Logger.Log("Start Processing Changed text document notification");

                if (!IsGITBasedURIScheme(textChangeParams.TextDocument.Uri))
                {
                    var changedFiles = new List<PLSQLScriptFile>();
                    // Changes are applied in the order received, each to the lines left by the one
                    // before; if ApplyChange throws on an out-of-range position, earlier changes
                    // stay applied and no subscriber is called.
                    foreach (var txtDocChanges in textChangeParams.ContentChanges)
                    {
                        // A URI never opened yields null, its changes are skipped, and subscribers
                        // are still called, with an empty array.
                        var currentScriptFile = Workspace.GetExistingFile(textChangeParams.TextDocument.Uri);
                        if (currentScriptFile != null)
                        {
                            currentScriptFile.ApplyChange(GetScritChangeDataAndConvertOffsets(txtDocChanges));
                            // Added once per change, so a notification with three changes to one
                            // file passes that file three times in the array.
                            changedFiles.Add(currentScriptFile);                        
                        }
                    }

                    // go through all subscribers that registered for document changes
                    await Task.WhenAll(TextDocChangeCallbacksList.Select(t => t(changedFiles.ToArray(), context)));
                }

                Logger.Log("Finished Processing Changed text document notification");
            }
            catch (Exception ex)
            {
                // Also receives a faulted subscriber task through Task.WhenAll once all subscriber
                // tasks finish; a subscriber that throws before returning its task stops the
                // remaining ones from being called. Nothing is rethrown.
                Logger.Log(ex);
            }
        }

        internal async Task DidOpenTextDocumentNotificationProcessorAsync(IContext context, DidOpenTextDocumentParams openParams)
        {
            try
            {
                Logger.Log("Start Processing open text document notification");
                if (!IsGITBasedURIScheme(openParams.TextDocument.Uri))
                {                    
                    var openedFile = Workspace.AddFileToWorkspaceIfNeeded(openParams.TextDocument.Uri, openParams.TextDocument.Text);
                    if (openedFile != null)
                    {
                        // go through all subscribers that registered for document open
                        await Task.WhenAll(TextDocOpenCallbacksList.Select(t => t(openedFile, context)));
                    }
                }
                
                Logger.Log("Finished Processing open document notification");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        internal async Task DidCloseTextDocumentNotificationProcessorAsync(IContext context, DidCloseTextDocumentParams closeParams)
        {
            try
            {
                Logger.Log("Start Processing close text document notification");
                if (!IsGITBasedURIScheme(closeParams.TextDocument.Uri))
                {                    
                    var closedFile = Workspace.GetExistingFile(closeParams.TextDocument.Uri);
                    // An unknown URI is logged as a warning and returns early, skipping both the
                    // close subscribers and the finished log entry.
                    if (closedFile == null)
                    {
                        Logger.Warning("File is not found in workspace manager " + closeParams.TextDocument.Uri);
                        return;
                    }

                    // The workspace closes the file before subscribers run; they still receive the
                    // same file object.
                    Workspace.CloseFile(closedFile);
                    // go through all subscribers that registered for document close
                    await Task.WhenAll(TextDocCloseCallbacksList.Select(t => t(closedFile, context)));
                }

                Logger.Log("Finished Processing close text document notification");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        internal async Task DidChangeConfigurationNotificationProcessorAsync(IContext context, DidChangeConfigurationParams configChangeParams)
        {
            try
            {
                // This method stores nothing; it only hands the client's settings and the current
                // ServerConfig settings to each subscriber.
                Logger.Log("Processing configuration changes received from client");

                // go through all subscribers that registered for configuration changes
                await Task.WhenAll(WorkSpaceConfigChangeCallbacksList.Select(t => t(configChangeParams.Settings, ServerConfig.LanguageServerSettings, context)));

                Logger.Log("Done processing configuration changes received from client");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Maps the editor's zero-based range to the one-based positions ApplyChange validates; for
        /// example (0,4)-(2,0) becomes StartLine 1, StartCharacter 5, EndLine 3, EndCharacter 1,
        /// while RangeLength and the text are copied unchanged.
        /// </summary>
        private static FileTextChangeRepresentation GetScritChangeDataAndConvertOffsets(TextDocumentContentChangeEvent txtDocChanges)
        {
            return new FileTextChangeRepresentation
            {
                InsertString = txtDocChanges.Text,
                StartLine = txtDocChanges.Range.Start.Line + 1, // convert to 1 based
                StartCharacter = txtDocChanges.Range.Start.Character + 1, // convert to 1 based
				EndLine = txtDocChanges.Range.End.Line + 1,  // convert to 1 based
				EndCharacter = txtDocChanges.Range.End.Character + 1, // convert to 1 based
                RangeLength =txtDocChanges.RangeLength    // it is 0 based
            };
        }

        internal static bool IsGITBasedURIScheme(string uri)
        {
            return uri.StartsWith(GitScheme);
        }
    }
}
