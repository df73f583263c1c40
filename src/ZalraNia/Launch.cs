using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using System;

namespace ZalraNia
{
    /// <summary>
    /// MainClass for the Oracle SQL Tools extension contains the main entry point for the extension
    /// </summary>
    class Launch
    {
        /// <summary>
        /// The API that launches the extension
        /// </summary>
        /// <param name="args">commandline args</param>
        public static void Main(string[] args)
        {
            try
            {
                InputProvider.SetArgs(args);
           
                // Get the instance of language server
                LanguageServerHost host = LanguageServerHost.Instance;

                // The lock and the created flag make the startup body run at most once per
                // process, even if Main is entered again.
                lock (objecttoLock)
                {
                    if (!created)
                    {
                        // Must come before the first Log call; until then the writer is null and
                        // messages are dropped.
                        Logger.Configure(ServerConfig.Instance);
                    
                        Logger.Log("Launching the server");

                        // Initializing the server
                        host.Initialize();

                        Logger.Log("Initialized server");

                        // Starting the server
                        Logger.Log("Starting server");

                        // Calling with wait to make sure that the language server starts and does not exits
                        host.StartAsync().Wait();

                        Logger.Log("started server");

                        // created becomes true only after KeepThreadAlive returns. A second caller
                        // waits on the lock until then.
                        host.KeepThreadAlive();

                        created = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so the process still fails with the
                // original exception. Failures from the Wait above arrive wrapped in an
                // AggregateException.
                Logger.Log(ex);
                throw;
            }
        }

        private static readonly object objecttoLock = new Object();

        private static bool created = false;
    }
}
