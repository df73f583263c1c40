/*
 * Writes log text to files. LogWriterBase settles on a file name, NonLockingLogWriter appends each
 * message to that file, and CompositeLogWriter forwards every message to each writer in its Sinks
 * list.
 */
namespace ZalraNia.Infrastructure
{
    using Contract;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    abstract class LogWriterBase : ILogWriter
    {
        private static readonly string _FileName = "WelvaRaExtLog";
        /// <summary>
        /// The counter is static, so the number reached while probing is shared by all writers
        /// created afterwards.
        /// </summary>
        private static int _FileCounter = 1;
        private string logFileName;

        protected string _LogFilePath
        {
            get
            {
                if(null == logFileName)
                {
                    // Built lazily from the counter, e.g. WelvaRaExtLog1.txt; clearing logFileName
                    // makes the next read rebuild it.
                    logFileName = string.Concat(_FileName, _FileCounter, ".txt");
                }
                return logFileName;
            }
            set
            {
                logFileName = value;
            }
        }

        protected object _fileLock = new object();

        /// <param name="fileName">null gets a default file name auto generated
        /// non null created files append to the file</param>
        public LogWriterBase(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                // Without a given name, counts upward until no file of that name exists; if
                // WelvaRaExtLog1.txt and WelvaRaExtLog2.txt exist, it settles on
                // WelvaRaExtLog3.txt.
                while (File.Exists(_LogFilePath))
                {
                    _FileCounter++;
                    logFileName = null;
                }
            }
            else
            {
                // the user passed a log file we will log to that
                logFileName = fileName;
            }
        }

        public abstract void Write(string message);
    }

    class NonLockingLogWriter : LogWriterBase
    {
        public NonLockingLogWriter(string logFile) : base(logFile)
        {
        }

        public override void Write(string message)
        {
            // Append the message to the log file
            lock (_fileLock)
            {
                // The lock belongs to this instance, so it orders writes from this writer only;
                // the message is appended as given, with no line ending added.
                File.AppendAllText(_LogFilePath, message, Encoding.UTF8);
            }
        }
    }

    class CompositeLogWriter : ILogWriter
    {
        public IList<ILogWriter> Sinks { get; set; }

        public CompositeLogWriter(string logFile)
        {
            Sinks = new List<ILogWriter>();

            // An empty or null name yields no sinks, so Write does nothing until writers are added
            // through Sinks.
            if (!string.IsNullOrEmpty(logFile))
            {
                Sinks.Add(new NonLockingLogWriter(logFile));
            }
        }

        public void Write(string message)
        {
            foreach (ILogWriter sink in Sinks)
            {
                sink.Write(message);
            }
        }        
    }
}
