using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Oracle.Management.Omo;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;
using ZalraNia.ManagedSqlPlus;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.ScriptExecutionService;
using ZalraNia.Services.ScriptExecutionService.Contracts;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// A SQL*Plus session: the connection and provider, the SQL buffer, the substitution and bind variables, the SET system
    /// variables, and the run of scripts. Every command of a script runs through it; its output goes to the editor through
    /// the UI service, whose handlers the integrator registers.
    /// </summary>
    internal partial class OracleSQLPlusSession : IEnviornmentProvider, IOracleDbProviderNotify
    {
        private readonly OracleSQLPlusIntegrator m_Integrator;
        private readonly OracleSQLPlusFormattingService m_FormattingService = new OracleSQLPlusFormattingService();
        private readonly OracleSQLPlusSubtitutionVariableManager m_SubstitutionVariableManager;
        private readonly SqlPlusConnectEventHandler m_ConnectHandler;
        private readonly SqlPlusDisconnectEventHandler m_DisconnectHandler;
        private readonly bool m_EnableNoLogMode;
        private string m_CustomMessage;
        private Queries m_Queries;
        private int m_ScriptDepth;
        private List<Diagnostic> m_Diagnostics = new List<Diagnostic>();

        /// <summary>
        /// Creates a session on an open connection, as the integrator starts it for a script of the editor
        /// </summary>
        public OracleSQLPlusSession(DbConnection conn, DbProvider provider, string tnsAdmin, string walletLocation, Queries queriesDataManager,
            OracleSQLPlusIntegrator integrator, bool enableNoLogMode, string customMessage, ScriptExecutionRequestParams executionRequestParams,
            SqlPlusConnectEventHandler connectHandler, SqlPlusDisconnectEventHandler disconnectHandler)
        {
            // Provider must be set before UilConn, because the UilConn setter registers the
            // message handler through Provider.
            Provider = provider;
            UilConn = conn;
            TnsAdmin = tnsAdmin;
            WalletLocation = walletLocation;
            m_Queries = queriesDataManager;
            m_Integrator = integrator;
            m_EnableNoLogMode = enableNoLogMode;
            m_CustomMessage = customMessage;
            m_ConnectHandler = connectHandler;
            m_DisconnectHandler = disconnectHandler;
            ExecutionRequestParams = executionRequestParams;
            OwnerUri = executionRequestParams?.OwnerUri;

            UIService = new OracleSQLPlusUIServiceWrapper();
            TracingService = new OracleSQLPlusTracingService();
            QueryResultsManager = new QueryResultsManager(this);
            BindVariableManager = new OracleSQLPlusBindVariableManager();
            // UIService must exist before this, because the substitution variable manager is given
            // it when it is built.
            m_SubstitutionVariableManager = new OracleSQLPlusSubtitutionVariableManager(UIService);
            SystemVariableManager = new OracleSQLPlusSystemVariableManager(this);
            // The manager makes RECSEP but not its character
            SystemVariableManager.SET_RECSEPCHAR = new OracleSQLPlusSetRecsepcharCommand();
            User = new OracleSQLPlusSystemVariable("USER", string.Empty, "{0} is \"{1}\"");
            Edition = new OracleSQLPlusSystemVariable("EDITION", string.Empty);
            CancelExecutionHandler = OnCancel;
            // An unset SQLPATH becomes empty rather than null, so path searches can split it
            // without a null check.
            SQLPLUSPATH = Environment.GetEnvironmentVariable("SQLPATH") ?? string.Empty;

            // USER is read only from an open connection and otherwise stays empty. The predefined
            // substitution variables are set either way.
            if (UilConn != null && UilConn.State == ConnectionState.Open)
            {
                SetUser();
            }

            SetPredefinedSubstitutionVariables();
        }

        #region Connection

        private DbConnection m_UilConn;
        private string m_DatabaseWarning;

        /// <summary>
        /// The session's database connection; the session hears its warnings
        /// </summary>
        public DbConnection UilConn
        {
            get { return m_UilConn; }
            set
            {
                // The handler is registered only for a new, non-null connection, so assigning the
                // same connection twice registers it once. Assigning null only clears the field.
                if (value != null && !ReferenceEquals(value, m_UilConn))
                {
                    Provider?.SetDbProviderConnectionInfoMessageHandler(value, this);
                }

                m_UilConn = value;
            }
        }

        /// <summary>
        /// Takes a warning the database sent for the statement running (ORA-24344 success with compilation error)
        /// </summary>
        public void SetWarningMessage(string msg)
        {
            m_DatabaseWarning = msg;
        }

        /// <summary>
        /// The provider that makes the connection's commands and parameters
        /// </summary>
        public DbProvider Provider { get; set; }

        public string TnsAdmin { get; set; }

        public string WalletLocation { get; set; }

        /// <summary>
        /// URI of the script of the editor the session belongs to
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// The current run's request
        /// </summary>
        public ScriptExecutionRequestParams ExecutionRequestParams { get; private set; }

        /// <summary>
        /// Number of database commands the session has created
        /// </summary>
        public int DBCommandInCurrentSessionCounter { get; set; }

        /// <summary>
        /// Connects the session (CONNECT) with a connection string, in the edition given if any; the old connection is closed
        /// </summary>
        public void InitializeConnection(string connectionString, string tnsAdmin, string walletLocation, OracleSQLPlusISQLCommand command, string edition)
        {
            TnsAdmin = string.IsNullOrEmpty(tnsAdmin) ? TnsAdmin : tnsAdmin;
            WalletLocation = string.IsNullOrEmpty(walletLocation) ? WalletLocation : walletLocation;
            DbConnection connection = Provider.CreateDbProviderConnection(connectionString, TnsAdmin, WalletLocation);
            // The new connection is opened before the old one is closed. If Open throws, the
            // session keeps its old connection and user.
            connection.Open();

            CloseConnection();
            UilConn = connection;
            if (!string.IsNullOrEmpty(edition))
            {
                // A null result from the edition call keeps the connection just opened.
                UilConn = Provider.SetDatabaseEditionName(UilConn, edition) ?? UilConn;
            }

            SetUser();
            SetPredefinedSubstitutionVariables();
            // Output enabled on the old connection does not carry over, so it is reset to match
            // the new one.
            if (SET_SERVEROUTPUT.IsOn)
            {
                SET_SERVEROUTPUT.Reset();
            }

            WriteToOutputWindow(command, OracleSQLPlusConstants.CONNECTED);
            m_ConnectHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disconnects the session (DISCONNECT, or before a CONNECT)
        /// </summary>
        public void CloseConnection()
        {
            if (UilConn != null)
            {
                UilConn.Close();
                UilConn = null;
                User.Value = string.Empty;
                m_DisconnectHandler?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Commits the transaction of the session; returns the feedback
        /// </summary>
        public string CommitChanges()
        {
            return EndTransaction(OracleSQLPlusConstants.COMMIT_COMMAND, OracleSQLPlusConstants.COMMIT_OUTPUT);
        }

        /// <summary>
        /// Rolls the transaction of the session back; returns the feedback
        /// </summary>
        public string RollbackChanges()
        {
            return EndTransaction(OracleSQLPlusConstants.ROLLBACK_COMMAND, OracleSQLPlusConstants.ROLLBACK_OUTPUT);
        }

        private string EndTransaction(string statement, string feedback)
        {
            // With no open connection nothing runs and the caller gets empty feedback.
            if (OracleSQLPlusHelper.NotConnected(this) || UilConn.State != ConnectionState.Open)
            {
                return string.Empty;
            }

            using (DbCommand command = UilConn.CreateCommand(this))
            {
                command.CommandText = statement;
                command.ExecuteNonQuery();
            }

            // This is reached only if the statement succeeded. A throwing COMMIT or ROLLBACK
            // leaves the AUTOCOMMIT count as it was.
            SET_AUTOCOMMIT.CommandCounter = 0;
            return feedback;
        }

        /// <summary>
        /// Takes the connection and request of a new run of the same editor script
        /// </summary>
        public void Update(DbConnection connection, ScriptExecutionRequestParams executeParams, Queries queries, string tnsAdmin, string walletLocation)
        {
            // This must be computed before the assignment below, which replaces UilConn. Unlike
            // InitializeConnection, null or empty paths here replace the stored ones, and the old
            // connection is not closed.
            bool newConnection = !ReferenceEquals(connection, UilConn);
            UilConn = connection;
            ExecutionRequestParams = executeParams;
            // A null request keeps the previous OwnerUri.
            OwnerUri = executeParams?.OwnerUri ?? OwnerUri;
            m_Queries = queries;
            TnsAdmin = tnsAdmin;
            WalletLocation = walletLocation;
            if (newConnection && UilConn != null && UilConn.State == ConnectionState.Open)
            {
                SetUser();
                SetPredefinedSubstitutionVariables();
            }
        }

        /// <summary>
        /// Takes the settings of the editor: SET ECHO, AUTOCOMMIT and SERVEROUTPUT as the query settings give them
        /// </summary>
        public void SetSessionEnviornment(OracleLangServerSettingsValues settings)
        {
            QueryExecutionSettings query = settings?.QueryExecutionSettings;
            if (query == null)
            {
                return;
            }

            SET_ECHO.IsOn = query.Echo;
            SET_AUTOCOMMIT.Mode = query.AutoCommit ? OracleSQLPlusSetAutocommitMode.ON : OracleSQLPlusSetAutocommitMode.OFF;
            // SERVEROUTPUT is only ever switched on from the settings, and only when connected.
            // Session must be set before SetValue.
            if (query.ServerOutput && !OracleSQLPlusHelper.NotConnected(this))
            {
                SET_SERVEROUTPUT.Session = this;
                SET_SERVEROUTPUT.SetValue(true);
            }
        }

        /// <summary>
        /// Ends the session: cancels its run, rolls back when asked to force it, and disconnects
        /// </summary>
        public void TerminateSession(bool force)
        {
            // The cancel flag is set first and IsCompleted is set in finally, so both hold even if
            // the rollback or closing throws.
            CancelScriptExecution = true;
            try
            {
                if (force)
                {
                    RollbackChanges();
                }

                SPOOL.Dispose();
                CloseConnection();
            }
            finally
            {
                IsCompleted = true;
            }
        }

        private void SetUser()
        {
            User.Value = UilConn.UserId(Provider, this);
        }

        #endregion

        #region Buffer

        /// <summary>
        /// The SQL buffer: the last SQL statement or PL/SQL block, which /, RUN, LIST and the editing commands work on; a new
        /// buffer makes its last line the current line
        /// </summary>
        public OracleSQLPlusISQLCommand BufferedCommand
        {
            get
            {
                return m_BufferedCommand;
            }

            set
            {
                // The current line moves to the last line only when a different buffer object is
                // assigned. Reassigning the same object keeps the current line.
                if (!ReferenceEquals(value, m_BufferedCommand))
                {
                    CurrentLineIndex = OracleSQLPlusHelper.GetLastLineIndex(value);
                }

                m_BufferedCommand = value;
            }
        }

        private OracleSQLPlusISQLCommand m_BufferedCommand;

        /// <summary>
        /// The current line of the buffer (0 based)
        /// </summary>
        public int CurrentLineIndex { get; set; }

        /// <summary>
        /// Empties the buffer
        /// </summary>
        public void ResetBuffer()
        {
            BufferedCommand = null;
        }

        #endregion

        #region Scripts and paths

        /// <summary>
        /// Folder that @@ finds its scripts in
        /// </summary>
        public string BASE_DIRECTORY { get; set; }

        /// <summary>
        /// Sets the folder that @@ finds its scripts in
        /// </summary>
        public void SetBaseDirectory(string path)
        {
            BASE_DIRECTORY = path;
        }

        /// <summary>
        /// Folder that @, START, SPOOL and SAVE resolve relative file names in
        /// </summary>
        public string SQLPLUSSTARTPATH
        {
            get { return SystemVariableManager.SQLPLUSSTARTPATH; }
            set { SystemVariableManager.SQLPLUSSTARTPATH = value; }
        }

        /// <summary>
        /// Folders, separated by ';', that @ searches for a script not found otherwise
        /// </summary>
        public string SQLPLUSPATH
        {
            get { return SystemVariableManager.SQLPLUSPATH; }
            set { SystemVariableManager.SQLPLUSPATH = value; }
        }

        /// <summary>
        /// Path of the script file being run (@, @@, START); empty for the editor's script
        /// </summary>
        public string CurrentExecutingScriptName { get; set; } = string.Empty;

        /// <summary>
        /// File that SPOOL writes the output to besides its spool file
        /// </summary>
        public string FileForSupportingSaveOperation { get; set; }

        #endregion

        #region Recently created objects

        /// <summary>
        /// The last CREATE or ALTER of a stored unit, whose compile errors SHOW ERRORS shows
        /// </summary>
        public DbCommand RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS { get; set; }

        /// <summary>
        /// True when the statement run last was a CREATE or ALTER that compiled a stored unit with errors
        /// </summary>
        public bool CompiledWithErrors { get; private set; }

        /// <summary>
        /// Remembers a just run CREATE or ALTER of a stored unit for SHOW ERRORS, and whether it compiled with errors
        /// </summary>
        public void ResetRecentlyCreatedOrAlteredObjectIfOld(DbCommand command)
        {
            string text = command.CommandText.TrimStart();
            // Any statement starting with CREATE or ALTER counts, case-insensitively and after
            // leading whitespace. For example, "  create procedure p" with a pending warning gives
            // true.
            bool createOrAlter = text.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase) || text.StartsWith("ALTER", StringComparison.OrdinalIgnoreCase);
            CompiledWithErrors = createOrAlter && m_DatabaseWarning != null;
            // The warning is cleared on every call, so it never carries over to the next
            // statement.
            m_DatabaseWarning = null;
            if (createOrAlter)
            {
                // A new command is built from the text on the current connection rather than
                // keeping the caller's object. Other statements leave the stored one unchanged.
                DbCommand copy = Provider.CreateDbProviderCommand(command.CommandText, UilConn);
                RECENTLY_CREATED_OR_ALTERED_OBJECT_WITH_COMPILE_ERRORS = copy;
            }
        }

        #endregion

        #region Output

        public OracleSQLPlusITracingService TracingService { get; set; }

        /// <summary>
        /// The UI operations of the session: output, user input; the integrator registers their handlers
        /// </summary>
        public OracleSQLPlusUIServiceWrapper UIService { get; set; }

        /// <summary>
        /// The queries of the runs of the session and their results
        /// </summary>
        public QueryResultsManager QueryResultsManager { get; set; }

        /// <summary>
        /// Writes the output of a command to the editor
        /// </summary>
        public void WriteToOutputWindow(OracleSQLPlusISQLCommand command, string text)
        {
            WriteToOutputWindow(command, text, false, false, false);
        }

        /// <summary>
        /// Writes the output of a command, or the echo of a statement, to the editor
        /// </summary>
        public void WriteToOutputWindow(OracleSQLPlusISQLCommand command, string text, bool statement)
        {
            WriteToOutputWindow(command, text, statement, false, false);
        }

        /// <summary>
        /// Writes output to the editor and to the spool file: the output of a command, the echo of a statement, an error,
        /// or the server output (DBMS_OUTPUT) of a block. Nothing is shown for a script file run under SET TERMOUT OFF.
        /// </summary>
        public void WriteToOutputWindow(OracleSQLPlusISQLCommand command, string text, bool statement, bool error, bool serverOutput)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Text ending in "\n" (including "\r\n") is left as is. "Connected." becomes
            // "Connected." followed by NewLine.
            if (!text.EndsWith("\n"))
            {
                text += Environment.NewLine;
            }

            // Output is spooled before the TERMOUT check, so silenced script output still reaches
            // the spool file. Errors and the editor's own script are always shown.
            SPOOL.Append(text);
            if (!SET_TERMOUT.IsOn && !error && !string.IsNullOrEmpty(CurrentExecutingScriptName))
            {
                return;
            }

            Send(command, text, statement, error, serverOutput);
        }

        /// <summary>
        /// Writes output to the editor
        /// </summary>
        public void WriteToOuputWindow(OracleSQLPlusISQLCommand command, string text)
        {
            WriteToOutputWindow(command, text);
        }

        /// <summary>
        /// Writes text to the editor as it is, e.g. a prompt or the old and new values of SET SHOWMODE
        /// </summary>
        public void DumpToOutputWindow(OracleSQLPlusISQLCommand command, string text, bool statement, bool error, object outputTarget)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Only the value OutputTarget.ServerOutput marks server output; any other object,
                // including null, goes to script output. Unlike WriteToOutputWindow, this does not
                // spool, add a newline or check TERMOUT.
                Send(command, text, statement, error, outputTarget is OutputTarget target && target == OutputTarget.ServerOutput);
            }
        }

        private void Send(OracleSQLPlusISQLCommand command, string text, bool statement, bool error, bool serverOutput)
        {
            OracleSQLPlusIntegrator.QueryOutput output = new OracleSQLPlusIntegrator.QueryOutput(command, statement)
            {
                Output = text,
                OutputTarget = serverOutput ? OutputTarget.ServerOutput : OutputTarget.ScriptOutput
            };
            if (error)
            {
                output.Type = ScriptExecutionMessageType.Error;
            }

            UIService.DoOperation<bool, OracleSQLPlusIntegrator.QueryOutput>(OracleSQLPlusOperationNames.DisplayInVSOputWindow, output);
        }

        /// <summary>
        /// Wraps each line of a text at LINESIZE; the continued parts of a line always start a new line, whatever
        /// isContinueOnNewLine says (the callers name it)
        /// </summary>
        public string Wrap(string text, bool isContinueOnNewLine)
        {
            int lineSize = SET_LINE_SIZE.LINE_SIZE;
            // Empty text, or LINESIZE of 0 or less, returns the text unchanged.
            if (string.IsNullOrEmpty(text) || lineSize <= 0)
            {
                return text;
            }

            IEnumerable<string> lines = OracleSQLPlusHelper.SplitTextOnNewLine(text, false, true)
                .Select(line => string.Join(Environment.NewLine, OracleSQLPlusHelper.SplitValue(line, lineSize)));
            // A trailing newline of the input is kept in the result.
            return OracleSQLPlusHelper.JoinTheLinesUsingNewLine(lines, text.EndsWith("\n"));
        }

        /// <summary>
        /// Logs an exception of a command
        /// </summary>
        public void LogExceptionEntry(string source, string message, Exception ex)
        {
            TracingService.LogExceptionEntry(source, message, ex);
        }

        /// <summary>
        /// The formatter of a command's result
        /// </summary>
        public OracleSQLPlusIFormattingService GetFormatter(OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer resultContainer)
        {
            return m_FormattingService.GetFormatter(command, resultContainer);
        }

        #endregion
    }
}
