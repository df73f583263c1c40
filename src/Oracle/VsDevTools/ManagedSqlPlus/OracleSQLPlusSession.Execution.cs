using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.Contract;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.ScriptExecutionService;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// The run of scripts: commands are read one at a time and run through PreExecute, Execute, PostExecute and the
    /// formatter of their result; errors go to the output and to the editor's diagnostics, and WHENEVER decides whether
    /// the script goes on.
    /// </summary>
    internal partial class OracleSQLPlusSession
    {
        private const char SUBSTITUTION_ESCAPE_MARK = '\u0001';

        #region Run state

        /// <summary>
        /// Set when the run is cancelled; the script stops before its next command
        /// </summary>
        public bool CancelScriptExecution { get; set; }

        /// <summary>
        /// True when no script is running
        /// </summary>
        public bool IsCompleted { get; set; } = true;

        /// <summary>
        /// Set by EXIT (or WHENEVER ... EXIT): the script stops after the current command
        /// </summary>
        public bool IsExitCommandSpecified { get; set; }

        /// <summary>
        /// Raised when the run is cancelled, so that a running database command is cancelled too
        /// </summary>
        public event CancelEventHandler Cancel;

        /// <summary>
        /// Handler the integrator calls to cancel the run
        /// </summary>
        public EventHandler<EventArgs> CancelExecutionHandler { get; set; }

        /// <summary>
        /// Raised when a script run of the editor has finished
        /// </summary>
        public event EventHandler ScriptExecutionFinished;

        /// <summary>
        /// True when the run has been cancelled
        /// </summary>
        public bool ExecutionCanceled()
        {
            return CancelScriptExecution;
        }

        /// <summary>
        /// Stops the run: the running database command is cancelled and no further command runs
        /// </summary>
        public void StartAborting()
        {
            CancelScriptExecution = true;
            // The flag is set before the event so that listeners already see the run as cancelled.
            Cancel?.Invoke(this, EventArgs.Empty);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            StartAborting();
            UIService.CancelHandler(sender, e);
        }

        #endregion

        #region Scripts

        /// <summary>
        /// Runs a script: the text of the editor, or a script file (@, @@, START) whose path is given
        /// </summary>
        public void ExecuteScript(string script, ScriptSourceType sourceType, ScriptExecutionRequestSource requestSource)
        {
            // These are taken before the depth changes so the finally block can restore the
            // caller's script name and base directory after a nested file.
            bool topLevel = m_ScriptDepth == 0;
            string previousScript = CurrentExecutingScriptName;
            string previousBase = BASE_DIRECTORY;
            string text = script;

            // Run state and diagnostics are reset only by the outermost call. Nested scripts share
            // them, so an EXIT or cancel inside a nested file also stops every outer script.
            if (topLevel)
            {
                CancelScriptExecution = false;
                IsExitCommandSpecified = false;
                IsCompleted = false;
                m_Diagnostics = new List<Diagnostic>();
            }

            m_ScriptDepth++;
            try
            {
                if (sourceType == ScriptSourceType.File)
                {
                    // The check follows the increment, so the outermost run counts as one level.
                    // Throwing inside the try still lets the finally block undo the increment.
                    if (m_ScriptDepth > SystemVariableManager.MaximumNestedScriptDepth)
                    {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.COMMAND_PROCEDURES_MAY_ONLY_BE_NESTED_TO_A_DEPTH,
                            SystemVariableManager.MaximumNestedScriptDepth);
                    }

                    text = File.ReadAllText(script);
                    CurrentExecutingScriptName = script;
                    // Set only after the file was read. If reading fails, the name and directory
                    // are left unchanged.
                    BASE_DIRECTORY = Path.GetDirectoryName(Path.GetFullPath(script));
                }
                else if (topLevel && !string.IsNullOrEmpty(m_CustomMessage))
                {
                    WriteToOutputWindow(null, m_CustomMessage);
                    m_CustomMessage = null;
                }

                using (OracleSQLPlusScriptParser parser = new OracleSQLPlusScriptParser(text, this, WorkingMode.ParseAndExecute, sourceType))
                {
                    OracleSQLPlusISQLCommand command;
                    // The flags are tested before the next command is parsed, so a cancel or EXIT
                    // stops the script without reading further.
                    while (!CancelScriptExecution && !IsExitCommandSpecified && (command = parser.Next()) != null)
                    {
                        // Only commands of the editor's own text are placed in the document.
                        // Commands of script files keep the lines of their file.
                        if (topLevel && sourceType == ScriptSourceType.Text)
                        {
                            PlaceInDocument(command);
                        }

                        RunCommand(command);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // File errors surface as SCRIPT_FILE_NOT_FOUND. RunCommand catches its own
                // exceptions, so these come from reading or parsing.
                throw new OracleSQLPlusException(ex.Message) { ErrorCode = OracleSQLPlusErrorCode.SCRIPT_FILE_NOT_FOUND };
            }
            finally
            {
                m_ScriptDepth--;
                CurrentExecutingScriptName = previousScript;
                BASE_DIRECTORY = previousBase;
                if (topLevel)
                {
                    // Diagnostics of the whole run, nested scripts included, are published once at
                    // the end.
                    if (m_Diagnostics.Count > 0)
                    {
                        m_Integrator?.PublishDiagnostics(m_Diagnostics);
                    }

                    // Set before the event so handlers see the run as finished.
                    IsCompleted = true;
                    ScriptExecutionFinished?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Splits a script into its commands without running them
        /// </summary>
        public List<OracleSQLPlusISQLCommand> FetchParsedQueries(string scriptContent, ScriptSourceType sourceType)
        {
            using (OracleSQLPlusScriptParser parser = new OracleSQLPlusScriptParser(string.Empty, this, WorkingMode.Parse, sourceType))
            {
                return parser.Parse(scriptContent, sourceType);
            }
        }

        /// <summary>
        /// The commands of a script text, with their lines (used to find the command at the cursor)
        /// </summary>
        public List<OracleSQLPlusISQLCommand> GetCommands(string scriptContent)
        {
            return FetchParsedQueries(scriptContent, ScriptSourceType.Text);
        }

        /// <summary>
        /// Lines of the command in the editor's document when a selection or the command at the cursor runs
        /// </summary>
        private void PlaceInDocument(OracleSQLPlusISQLCommand command)
        {
            var selection = ExecutionRequestParams?.Selection;
            if (selection != null)
            {
                if (command.StartLine == 0)
                {
                    command.AbsoluteStartColumn += Math.Max(selection.StartColumn, 0);
                }

                command.AbsoluteStartLine += Math.Max(selection.StartLine, 0);
            }
        }

        /// <summary>
        /// Runs one command and sends its output
        /// </summary>
        private void RunCommand(OracleSQLPlusISQLCommand command)
        {
            QueryInfo queryInfo = OracleSQLPlusHelper.ConvertToQueryInfo(command);
            // The query is registered before it runs, so failed commands also appear in the
            // results.
            command.LinkQueryInfo = queryInfo;
            QueryResultsManager.AddQuery(queryInfo);
            if (!m_EnableNoLogMode && OracleSQLPlusHelper.IsSQLCommand(command))
            {
                m_Integrator?.LogQueryToHistoryView(command.DisplaySQL, command);
            }

            OracleSQLPlusIResultContainer result = null;
            // Started before PreExecute, so TIMING includes PreExecute, Execute, PostExecute and
            // formatting.
            Stopwatch timer = Stopwatch.StartNew();
            try
            {
                command.PreExecute(this);
                // PreExecute may cancel the run or clear CanExecute, as HandleUnexecutableCommand
                // does.
                if (!CancelScriptExecution && command.CanExecute)
                {
                    result = command.Execute(this);
                    if (result != null && result.Command == null)
                    {
                        result.Command = command;
                    }

                    // PostExecute sees the result before it is formatted. Output order is the
                    // result, then the status text, then AUTOPRINT, then TIMING.
                    command.PostExecute(this, result);
                    if (result != null)
                    {
                        WriteToOutputWindow(command, m_FormattingService.Format(this, command, result));
                    }

                    if (command.ResultsToShowAfterCommandStatusOutput.Length > 0)
                    {
                        WriteToOutputWindow(command, command.ResultsToShowAfterCommandStatusOutput.ToString());
                        command.ResultsToShowAfterCommandStatusOutput.Clear();
                    }

                    string printed = SET_AUTOPRINT.Print(this, command, result);
                    if (!string.IsNullOrEmpty(printed))
                    {
                        WriteToOutputWindow(command, printed);
                    }

                    if (SET_TIMING.IsOn && OracleSQLPlusHelper.IsSetTimingSupported(command))
                    {
                        TimeSpan elapsed = timer.Elapsed;
                        // Hours come from TotalHours so runs over a day don't wrap. 1 h 2 min
                        // 3.456 s gives 1, 2, 3 and 45 hundredths.
                        WriteToOutputWindow(command, string.Format(OracleSQLPlusConstants.ELAPSED, string.Format(
                            OracleSQLPlusConstants.ELAPSEDTIME_FORMAT,
                            (int)elapsed.TotalHours, elapsed.Minutes, elapsed.Seconds, elapsed.Milliseconds / 10)));
                    }
                }
            }
            catch (Exception ex)
            {
                // Every error is handled here so the script goes on. Only WHENEVER or EXIT stop
                // it.
                HandleError(command, ex);
            }
            finally
            {
                // Runs on success and failure. Batched output messages are shown even when the
                // command failed.
                result?.Dispose();
                if (command.OutputMessages.Count > 0)
                {
                    UIService.DoOperation<bool, OracleSQLPlusISQLCommand>(OracleSQLPlusOperationNames.DisplayBatchedOutputMessage, command);
                }
            }
        }

        /// <summary>
        /// Shows the error of a command, logs it (SET ERRORLOGGING), adds its diagnostic and applies WHENEVER
        /// </summary>
        private void HandleError(OracleSQLPlusISQLCommand command, Exception ex)
        {
            LogExceptionEntry("OracleSQLPlusSession.RunCommand", command.DisplaySQL, ex);
            OracleSQLPlusExceptionType exceptionType = OracleSQLPlusHelper.GetExceptionType(ex);
            (string message, Diagnostic diagnostic) = OracleSQLPlusHelper.GetErrorMessage(exceptionType, command, ex, this);
            WriteToOutputWindow(command, message, false, true, false);
            if (diagnostic != null)
            {
                m_Diagnostics.Add(diagnostic);
            }

            // Errors while logging or applying WHENEVER are written out, not thrown, so the run
            // loop is not broken.
            try
            {
                SET_ERRORLOGGING.LogException(ex, command, this);
                // Only SQL and OS errors map to WHENEVER. Other errors are only reported.
                if (exceptionType == OracleSQLPlusExceptionType.SQL)
                {
                    ApplyWhenever(WHENEVER_SQLERROR, command);
                }
                else if (exceptionType == OracleSQLPlusExceptionType.OSERRORS)
                {
                    ApplyWhenever(WHENEVER_OSERROR, command);
                }
            }
            catch (Exception handlingError)
            {
                LogExceptionEntry("OracleSQLPlusSession.HandleError", command.DisplaySQL, handlingError);
                WriteToOutputWindow(command, handlingError.Message, false, true, false);
            }
        }

        private void ApplyWhenever(OracleSQLPlusWheneverCommand whenever, OracleSQLPlusISQLCommand command)
        {
            // Nothing happens when WHENEVER was never set or has no action.
            if (whenever?.Command != null)
            {
                WriteToOutputWindow(command, whenever.Command.Handle());
            }
        }

        /// <summary>
        /// A command that is not run: a statement ended by a blank line or the BLOCKTERMINATOR stays in the buffer (PreExecute
        /// has put it there), an unsupported command gets its warning, an unknown command its error
        /// </summary>
        public void HandleUnexecutableCommand(OracleSQLPlusISQLCommand command)
        {
            // The order matters. A non-runnable statement stays silent even if it is also
            // unsupported, and the unknown-command errors apply only when CanExecute is already
            // false.
            if (!command.Runnable)
            {
                command.CanExecute = false;
            }
            else if (command.Unsupported)
            {
                command.CanExecute = false;
                // "!= false" shows the warning when the settings or the flag are missing.
                if (ServerConfig.Instance.QueryExecutionSettings?.UnsupportedCommands?.ShowWarning != false && command.UnsupportedReason != null)
                {
                    WriteToOutputWindow(command, command.UnsupportedReason.Message);
                }
            }
            else if (!command.CanExecute && command.StmtSubType == OracleSQLPlusStmtSubType.G_S_SET_UNKNOWN)
            {
                OracleSQLPlusHelper.RaiseUnknownSetCommandOption(command);
            }
            else if (!command.CanExecute && command.StmtSubType == OracleSQLPlusStmtSubType.G_S_UNKNOWN && command.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS)
            {
                OracleSQLPlusHelper.RaiseUnkownCommandException(command, true);
            }
        }

        /// <summary>
        /// INSERT, UPDATE, DELETE, MERGE and anonymous PL/SQL blocks: the commands SET AUTOCOMMIT counts
        /// </summary>
        public bool IsDMLCommand(OracleSQLPlusISQLCommand command)
        {
            if (command == null)
            {
                return false;
            }

            switch (command.StmtSubType)
            {
                case OracleSQLPlusStmtSubType.G_S_INSERT:
                case OracleSQLPlusStmtSubType.G_S_UPDATE:
                case OracleSQLPlusStmtSubType.G_S_DELETE:
                case OracleSQLPlusStmtSubType.G_S_MERGE:
                // A labelled block counts like BEGIN.
                case OracleSQLPlusStmtSubType.G_S_BEGIN:
                case OracleSQLPlusStmtSubType.G_S_PLSQLLABEL:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Substitution variables

        /// <summary>
        /// Replaces the substitution variables (&amp;name, &amp;&amp;name) of a command with their values, asking the user
        /// for the undefined ones; the SET ESCAPE character before the DEFINE character keeps it as it is
        /// </summary>
        public void SubstituteVariables(OracleSQLPlusISQLCommand command)
        {
            string define = SET_DEFINE.SubtitutionCharacter;
            // Nothing to do without a DEFINE character in the text. The escape characters are then
            // left as they are.
            if (string.IsNullOrEmpty(command.ModifiedSQL) || string.IsNullOrEmpty(define) || !command.ModifiedSQL.Contains(define))
            {
                return;
            }

            string text = command.ModifiedSQL;
            if (SET_ESCAPE.On && !string.IsNullOrEmpty(SET_ESCAPE.SpecialCharacter))
            {
                text = text.Replace(SET_ESCAPE.SpecialCharacter + define, SUBSTITUTION_ESCAPE_MARK.ToString());
            }

            // Groups: a doubled DEFINE sets "store" (&&name), "name" is letters, digits, _, $ and
            // #, and "end" is the SET CONCAT terminator when CONCAT is on. With '&' and '.',
            // "&&tab." gives store, name "tab" and end. When CONCAT is off, the end group uses a
            // fixed character instead.
            Regex variable = new Regex(Regex.Escape(define) + "(?<store>" + Regex.Escape(define) + ")?(?<name>[\\w$#]+)(?<end>" +
                Regex.Escape(SET_CONCAT.On ? SET_CONCAT.GetSubtitutionVariableTerminator() : "\u0002") + ")?");
            List<KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>> lines = new List<KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>>();
            bool found = false;
            // Match positions are per line. Every line is kept, with an empty list when it has no
            // variable, so the list follows the text line for line.
            foreach (string line in text.Split('\n'))
            {
                List<OracleSQLPlusSubstitutionVariable> variables = new List<OracleSQLPlusSubstitutionVariable>();
                foreach (Match match in variable.Matches(line))
                {
                    OracleSQLPlusSubstitutionVariable substitution = new OracleSQLPlusSubstitutionVariable();
                    substitution.Name = match.Groups["name"].Value;
                    substitution.StoreValue = match.Groups["store"].Success;
                    substitution.IsTerminatorPresent = match.Groups["end"].Success;
                    substitution.postion = match.Index;
                    variables.Add(substitution);
                    found = true;
                }

                lines.Add(new KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>(line, variables));
            }

            if (found)
            {
                command.substitutionVariables = lines;
                m_SubstitutionVariableManager.Substitute(command, this);
                text = command.ModifiedSQL;
            }

            // The escape character is dropped: with ESCAPE '\' and DEFINE '&', "\&x" ends as "&x"
            // and is not substituted.
            command.ModifiedSQL = text.Replace(SUBSTITUTION_ESCAPE_MARK.ToString(), define);
        }

        /// <summary>
        /// A substitution variable by name; null when it is not defined
        /// </summary>
        public OracleSQLPlusSubstitutionVariable GetVariableValue(string name)
        {
            return m_SubstitutionVariableManager.GetVariableValue(name);
        }

        /// <summary>
        /// The defined substitution variables (DEFINE without arguments)
        /// </summary>
        public List<OracleSQLPlusSubstitutionVariable> GetSubstitutionVariables()
        {
            return m_SubstitutionVariableManager.GetSubstitutionVariables().ToList();
        }

        /// <summary>
        /// Defines or changes a substitution variable
        /// </summary>
        public void SetVariableValue(OracleSQLPlusSubstitutionVariable variable)
        {
            m_SubstitutionVariableManager.SetVariableValue(variable);
        }

        /// <summary>
        /// Removes a substitution variable (UNDEFINE)
        /// </summary>
        public void RemoveVariable(string name)
        {
            m_SubstitutionVariableManager.RemoveVariable(name);
        }

        /// <summary>
        /// Defines the predefined substitution variables of SQL*Plus from the connection: _DATE, _USER,
        /// _CONNECT_IDENTIFIER, _PRIVILEGE, _EDITOR, _SQLPLUS_RELEASE, _O_VERSION, _O_RELEASE
        /// </summary>
        public void SetPredefinedSubstitutionVariables()
        {
            // The month abbreviation follows the current culture, upper-cased.
            DefinePredefined(OracleSQLPlusConstants._DATE, DateTime.Now.ToString("dd-MMM-yy").ToUpperInvariant());
            DefinePredefined(OracleSQLPlusConstants.SQLPLUSEDITOR, OracleSQLPlusConstants.EDITORNAME);
            DefinePredefined(OracleSQLPlusConstants.SQLPLUSRELEASE, typeof(OracleSQLPlusSession).Assembly.GetName().Version.ToString());
            // The editor and release variables are defined even without a connection. The
            // connection ones are not.
            if (OracleSQLPlusHelper.NotConnected(this))
            {
                return;
            }

            Provider.GetConnectionInfoFromConnectionString(UilConn.ConnectionString, out string userId, out _, out _, out string privilege, out string dataSource);
            // The session user wins over the user id of the connection string.
            DefinePredefined(OracleSQLPlusConstants._USER, User.Value ?? userId);
            DefinePredefined(OracleSQLPlusConstants._CONNECT_IDENTIFIER, dataSource ?? string.Empty);
            // For example "sysdba" becomes "AS SYSDBA". No privilege gives an empty value.
            DefinePredefined(OracleSQLPlusConstants._PRIVILEGE, string.IsNullOrEmpty(privilege) ? string.Empty : "AS " + privilege.ToUpperInvariant());
            SetPredefinedSubstitutionVariable_OracleVersion();
        }

        /// <summary>
        /// Defines USER, the connected user, when a script uses &amp;USER before defining it
        /// </summary>
        public void SetPredefinedSubstitutionVariable_User()
        {
            DefinePredefined("USER", User.Value);
        }

        /// <summary>
        /// Defines _O_VERSION and _O_RELEASE from the server version of the connection
        /// </summary>
        public void SetPredefinedSubstitutionVariable_OracleVersion()
        {
            if (!OracleSQLPlusHelper.NotConnected(this))
            {
                string version = UilConn.ServerVersion;
                DefinePredefined(OracleSQLPlusConstants.ORACLEVERSION, "Oracle Database " + version);
                DefinePredefined(OracleSQLPlusConstants.ORACLERELEASE,
                    string.Concat(version.Split('.').Select(part => part.PadLeft(2, '0'))));
            }
        }

        private void DefinePredefined(string name, string value)
        {
            OracleSQLPlusSubstitutionVariable variable = new OracleSQLPlusSubstitutionVariable();
            variable.Name = name;
            // Null values are stored as empty strings.
            variable.Value = value ?? string.Empty;
            m_SubstitutionVariableManager.SetVariableValue(variable);
        }

        #endregion

        #region Bind variables

        /// <summary>
        /// Declares or replaces a bind variable (VARIABLE)
        /// </summary>
        public void SetVariableValue(OracleSQLPlusBindVariable variable)
        {
            BindVariableManager.SetVariableValue(variable);
        }

        /// <summary>
        /// Sets the value of a bind variable, e.g. an OUT value of a statement
        /// </summary>
        public void SetVariableValue(string name, object value)
        {
            // Undeclared names are ignored. The name is used as given, without removing a leading
            // ':'.
            if (BindVariableManager.IsVariableDefined(name))
            {
                BindVariableManager.SetVariableValue(name, value);
            }
        }

        public bool IsBindVariableDefined(string name)
        {
            // A leading ':' is removed, so ":x" and "x" name the same variable.
            return BindVariableManager.IsVariableDefined(OracleSQLPlusHelper.RemoveCharacterFromBeginingIfPresent(':', name));
        }

        public OracleSQLPlusBindVariable GetBindVariable(string name)
        {
            return BindVariableManager.GetVariable(OracleSQLPlusHelper.RemoveCharacterFromBeginingIfPresent(':', name));
        }

        public List<OracleSQLPlusBindVariable> GetBindVariables()
        {
            return BindVariableManager.GetVariables().ToList();
        }

        public void RemoveBindVariable(string name)
        {
            BindVariableManager.RemoveVariable(name);
        }

        #endregion
    }
}
