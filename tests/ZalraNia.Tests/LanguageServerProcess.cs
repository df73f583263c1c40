/*
 * Runs the server as a child dotnet process and drives it over its standard streams with the
 * server's own CommunicationManager. The constructor starts the process with logging into a fresh
 * temporary file and starts the manager before returning, so requests can be sent at once. Request
 * and Notify run each send on the thread pool and wait up to 30 seconds. Only events of methods
 * registered through Listen reach Events, which is never emptied, so WaitForEvent searches all of
 * them. Dispose ends the process tree and deletes the log.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;

namespace ZalraNia.Tests
{
    /// <summary>
    /// Starts the server as the editor does and talks to it through the server's own client side plumbing
    /// (Factory.GetCommunicator over the process's streams, CommunicationManager).
    /// </summary>
    internal sealed class LanguageServerProcess : IDisposable
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly CommunicationManager manager;

        public Process Process { get; }

        public string LogFile { get; }

        /// <summary>
        /// Filled from listener callbacks that may run on other threads, hence concurrent; entries
        /// are never removed.
        /// </summary>
        public ConcurrentQueue<(string Method, JToken Params)> Events { get; } = new ConcurrentQueue<(string, JToken)>();

        public LanguageServerProcess(params string[] extraArguments)
            : this(null, extraArguments)
        {
        }

        /// <summary>
        /// Starts the server with the given environment variables (such as ORACLE_STANDIN_ROOT and TNS_ADMIN) set
        /// </summary>
        public LanguageServerProcess(IDictionary<string, string> environment, params string[] extraArguments)
        {
            LogFile = Path.Combine(Path.GetTempPath(), "zalrania-test-" + Guid.NewGuid().ToString("N") + ".log");
            // Logging arguments come before extraArguments, both after the ZalraNia.dll path that
            // Start adds first.
            Process = Start(environment, new[] { "-EnableLogging", "true", "-LogFile", LogFile }, extraArguments);
            manager = new CommunicationManager(Factory.GetCommunicator(TransportType.STD, MessageFormat.JSON, Encoding.UTF8, Process));
            manager.Initialize();
            // Waits for StartAsync to complete; Task.Run keeps that wait off the caller's
            // synchronization context.
            Task.Run(() => manager.StartAsync()).Wait();
        }

        public static Process Start(params string[][] arguments)
        {
            return Start(null, arguments);
        }

        public static Process Start(IDictionary<string, string> environment, params string[][] arguments)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            // A null environment adds nothing; given entries override inherited variables of the
            // same name.
            foreach (KeyValuePair<string, string> variable in environment ?? new Dictionary<string, string>())
            {
                info.Environment[variable.Key] = variable.Value;
            }
            // The server assembly is expected beside the test assembly in
            // AppContext.BaseDirectory.
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ZalraNia.dll"));
            // Groups are flattened in order; ArgumentList passes each entry as one argument, so
            // paths with spaces stay whole.
            foreach (string[] group in arguments)
            {
                foreach (string argument in group)
                {
                    info.ArgumentList.Add(argument);
                }
            }
            return Process.Start(info);
        }

        /// <summary>
        /// Records every event of the given method that the server sends
        /// </summary>
        public void Listen(params string[] methods)
        {
            foreach (string method in methods)
            {
                // Each handler captures its own method name, so every queued entry records which
                // method it came from.
                manager.AddEventListenerHandler(EventStronglyTyped<JToken>.GetInstance(method), (context, parameters) =>
                {
                    Events.Enqueue((method, parameters));
                    return Task.CompletedTask;
                });
            }
        }

        public TResult Request<TResult>(string method, object parameters)
        {
            // off the test's synchronization context, whose few threads may all be blocked waiting for answers
            Task<TResult> response = Task.Run(() => manager.SendRequestToChannelAsync(RequestStronglyTyped<object, TResult>.GetInstance(method), parameters, true));
            // Throws TimeoutException after 30 seconds without a reply; Result rethrows a failed
            // send wrapped in AggregateException.
            if (!response.Wait(Timeout))
            {
                throw new TimeoutException("No answer to " + method);
            }
            return response.Result;
        }

        public void Notify(string method, object parameters)
        {
            // Returns after at most Timeout whether or not the send has finished, without raising
            // an error.
            Task.Run(() => manager.SendEventToChannelAsync(EventStronglyTyped<object>.GetInstance(method), parameters)).Wait(Timeout);
        }

        /// <summary>
        /// Waits for an event of the given method that matches, and returns its parameters
        /// </summary>
        public JToken WaitForEvent(string method, Func<JToken, bool> match = null)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 50 ms; each pass enumerates a snapshot of the queue and returns the
            // oldest match, so an event already returned matches again on later calls.
            while (watch.Elapsed < Timeout)
            {
                foreach (var item in Events)
                {
                    if (item.Method == method && (match == null || match(item.Params)))
                    {
                        return item.Params;
                    }
                }
                System.Threading.Thread.Sleep(50);
            }
            throw new TimeoutException("No event " + method);
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree; the check skips a server that has already
            // exited.
            if (!Process.HasExited)
            {
                Process.Kill(true);
            }
            Process.Dispose();
            File.Delete(LogFile);
        }
    }
}
