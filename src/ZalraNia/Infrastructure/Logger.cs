namespace ZalraNia.Infrastructure
{
    using System;
    using Contract;

    /// <summary>
    /// Writes the server's log through the log writers, as the logging settings say
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Null means logging is off. Write reads this field once per call, so a writer being
        /// swapped out does not break a write already in progress.
        /// </summary>
        private static ILogWriter writer;

        private static LogLevel level;

        /// <summary>
        /// Set only by Configure. HandleLogOptionsChanged never changes it, so later settings
        /// changes cannot move the log to another file.
        /// </summary>
        private static string logFile;

        /// <summary>
        /// Applies the logging settings given on the command line
        /// </summary>
        public static void Configure(IOracleLangServerSettingsValues settings)
        {
            logFile = settings?.Logging?.LogFile;
            // The sender is null because this call comes from code, not from a settings event. A
            // null Logging section leaves the level and the writer unchanged.
            HandleLogOptionsChanged(null, settings?.Logging);
        }

        /// <summary>
        /// Applies changed logging settings: whether to log and the level; the log file stays the one configured
        /// </summary>
        public static void HandleLogOptionsChanged(object sender, LoggingSettings settings)
        {
            // Null settings keep the previous level and writer. Before any settings are applied,
            // that means logging stays off.
            if (settings == null)
            {
                return;
            }
            level = settings.Level;
            // While logging stays enabled, the existing writer is kept, so the file it was created
            // with remains in use. Disabling drops the writer, and the next enable creates a new
            // one for logFile.
            writer = settings.Enable ? (writer ?? new CompositeLogWriter(logFile)) : null;
        }

        /// <summary>
        /// Logs an information message
        /// </summary>
        public static void Log(string message)
        {
            Write(LogLevel.Information, message);
        }

        /// <summary>
        /// Logs an information message of a source, e.g. a method
        /// </summary>
        public static void Log(string message, string source)
        {
            Write(LogLevel.Information, $"{source}: {message}");
        }

        /// <summary>
        /// Logs an exception as an error
        /// </summary>
        public static void Log(Exception ex)
        {
            // A null exception still writes an Error line, with an empty message.
            Write(LogLevel.Error, ex?.ToString());
        }

        /// <summary>
        /// Logs an exception as an error, after a message
        /// </summary>
        public static void Log(Exception ex, string message)
        {
            Write(LogLevel.Error, $"{message}{Environment.NewLine}{ex}");
        }

        /// <summary>
        /// Logs a warning
        /// </summary>
        public static void Warning(string message)
        {
            Write(LogLevel.Warning, message);
        }

        /// <summary>
        /// Logs a warning of a source, e.g. a method
        /// </summary>
        public static void Warning(string message, string source)
        {
            Write(LogLevel.Warning, $"{source}: {message}");
        }

        /// <summary>
        /// Logs an error message
        /// </summary>
        public static void Error(string message)
        {
            Write(LogLevel.Error, message);
        }

        private static void Write(LogLevel messageLevel, string message)
        {
            // Copied to a local so a concurrent disable between the null check and the write
            // cannot dereference null.
            ILogWriter sink = writer;
            // Messages below the configured level are dropped. The comparison uses the enum's
            // numeric order.
            if (sink == null || messageLevel < level)
            {
                return;
            }
            try
            {
                // Each line starts with the local time to the millisecond, then the level name in
                // brackets.
                sink.Write($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{messageLevel}] {message}{Environment.NewLine}");
            }
            catch (Exception)
            {
                // a log that cannot be written must not stop the server
            }
        }
    }
}
