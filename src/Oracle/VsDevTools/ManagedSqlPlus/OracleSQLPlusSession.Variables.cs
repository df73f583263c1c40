/*
 * Exposes the session's SET system variables, WHENEVER settings, BREAK, COMPUTE and SPOOL as typed
 * properties that own no storage: each getter reads the slot of the same name on
 * SystemVariableManager and casts it to its concrete command type, and each setter stores the
 * given object back into that slot. Code holding the session and code holding only the manager
 * therefore see the same command objects. User, Edition and TIMING are the exceptions and live on
 * the session itself. None of the forwarding members checks for null, so SystemVariableManager
 * must be assigned first; the session constructor does this right after creating the UI service
 * and the other managers.
 */
using System.Collections.Generic;
using System.Linq;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// The variables of the session: SET system variables, substitution variables (DEFINE, &amp;) and bind variables (VARIABLE)
    /// </summary>
    internal partial class OracleSQLPlusSession
    {
        /// <summary>
        /// The SET system variables, WHENEVER settings, BREAK, COMPUTE and SPOOL of the session
        /// </summary>
        public OracleSQLPlusSystemVariableManager SystemVariableManager { get; set; }

        /// <summary>
        /// The bind variables declared with VARIABLE
        /// </summary>
        public OracleSQLPlusBindVariableManager BindVariableManager { get; set; }

        #region System variables

        /// <summary>
        /// SHOW USER: the connected user
        /// </summary>
        public OracleSQLPlusSystemVariable User { get; set; }

        /// <summary>
        /// SHOW EDITION: the edition of the session
        /// </summary>
        public OracleSQLPlusSystemVariable Edition { get; set; }

        /// <summary>
        /// Error number of the last SQL statement, 0 after success
        /// </summary>
        public OracleSQLPlusSystemVariable SQLCODE
        {
            // Reading goes straight to the manager's slot, so a SQLCODE stored through the manager
            // is seen here at once. A null slot passes through the cast as null, while an object
            // of any other type makes the explicit cast throw InvalidCastException.
            get { return (OracleSQLPlusSystemVariable)SystemVariableManager.SQLCODE; }
            // Storing into the manager rather than a field keeps a single SQLCODE object shared by
            // the session and every holder of the manager.
            set { SystemVariableManager.SQLCODE = value; }
        }

        /// <summary>
        /// The timers of TIMING START / SHOW / STOP
        /// </summary>
        public OracleSQLPlusTimingCommand TIMING { get; set; } = new OracleSQLPlusTimingCommand();

        /// <summary>
        /// Each SET_ property from here on repeats the SQLCODE pattern: cast on read, plain store
        /// on write, same slot name on both sides. Assigning a new command object replaces it for
        /// every reader of the manager, so keep property and slot names paired when adding a
        /// variable.
        /// </summary>
        public OracleSQLPlusSetArraySizeCommand SET_ARRAYSIZE
        {
            get { return (OracleSQLPlusSetArraySizeCommand)SystemVariableManager.SET_ARRAYSIZE; }
            set { SystemVariableManager.SET_ARRAYSIZE = value; }
        }

        /// <summary>
        /// EndTransaction sets this command's CommandCounter back to 0 after each COMMIT or
        /// ROLLBACK it runs. SetSessionEnviornment overwrites its Mode with ON or OFF from the
        /// editor's AutoCommit setting each time it is called.
        /// </summary>
        public OracleSQLPlusSetAutocommitCommand SET_AUTOCOMMIT
        {
            get { return (OracleSQLPlusSetAutocommitCommand)SystemVariableManager.SET_AUTOCOMMIT; }
            set { SystemVariableManager.SET_AUTOCOMMIT = value; }
        }

        public OracleSQLPlusSetAutoPrintCommand SET_AUTOPRINT
        {
            get { return (OracleSQLPlusSetAutoPrintCommand)SystemVariableManager.SET_AUTOPRINT; }
            set { SystemVariableManager.SET_AUTOPRINT = value; }
        }

        public OracleSQLPlusSetAutotraceCommand SET_AUTOTRACE
        {
            get { return (OracleSQLPlusSetAutotraceCommand)SystemVariableManager.SET_AUTOTRACE; }
            set { SystemVariableManager.SET_AUTOTRACE = value; }
        }

        public OracleSQLPlusSetBlockTerminatorCommand SET_BLOCKTERMINATOR
        {
            get { return (OracleSQLPlusSetBlockTerminatorCommand)SystemVariableManager.SET_BLOCKTERMINATOR; }
            set { SystemVariableManager.SET_BLOCKTERMINATOR = value; }
        }

        public OracleSQLPlusSetCmdsepCommand SET_CMDSEP
        {
            get { return (OracleSQLPlusSetCmdsepCommand)SystemVariableManager.SET_CMDSEP; }
            set { SystemVariableManager.SET_CMDSEP = value; }
        }

        public OracleSQLPlusSetColInvisibleCommand SET_COLINVISIBLE
        {
            get { return (OracleSQLPlusSetColInvisibleCommand)SystemVariableManager.SET_COLINVISIBLE; }
            set { SystemVariableManager.SET_COLINVISIBLE = value; }
        }

        public OracleSQLPlusSetColSepCommand SET_COLSEP
        {
            get { return (OracleSQLPlusSetColSepCommand)SystemVariableManager.SET_COLSEP; }
            set { SystemVariableManager.SET_COLSEP = value; }
        }

        /// <summary>
        /// The property and slot are named SET_COL_HEADING while the type is
        /// OracleSQLPlusSetHeadingCommand, so search for both names when tracing HEADING.
        /// </summary>
        public OracleSQLPlusSetHeadingCommand SET_COL_HEADING
        {
            get { return (OracleSQLPlusSetHeadingCommand)SystemVariableManager.SET_COL_HEADING; }
            set { SystemVariableManager.SET_COL_HEADING = value; }
        }

        public OracleSQLPlusSetConcatCommand SET_CONCAT
        {
            get { return (OracleSQLPlusSetConcatCommand)SystemVariableManager.SET_CONCAT; }
            set { SystemVariableManager.SET_CONCAT = value; }
        }

        public OracleSQLPlusSetDefineCommand SET_DEFINE
        {
            get { return (OracleSQLPlusSetDefineCommand)SystemVariableManager.SET_DEFINE; }
            set { SystemVariableManager.SET_DEFINE = value; }
        }

        public OracleSQLPlusSetDescribeCommand SET_DESCRIBE
        {
            get { return (OracleSQLPlusSetDescribeCommand)SystemVariableManager.SET_DESCRIBE; }
            set { SystemVariableManager.SET_DESCRIBE = value; }
        }

        /// <summary>
        /// SetSessionEnviornment overwrites IsOn with the editor's Echo setting whenever it gets
        /// query settings, replacing any earlier SET ECHO.
        /// </summary>
        public OracleSQLPlusSetEchoCommand SET_ECHO
        {
            get { return (OracleSQLPlusSetEchoCommand)SystemVariableManager.SET_ECHO; }
            set { SystemVariableManager.SET_ECHO = value; }
        }

        public OracleSQLPlusSetErrorLoggingCommand SET_ERRORLOGGING
        {
            get { return (OracleSQLPlusSetErrorLoggingCommand)SystemVariableManager.SET_ERRORLOGGING; }
            set { SystemVariableManager.SET_ERRORLOGGING = value; }
        }

        public OracleSQLPlusSetEscapeCommand SET_ESCAPE
        {
            get { return (OracleSQLPlusSetEscapeCommand)SystemVariableManager.SET_ESCAPE; }
            set { SystemVariableManager.SET_ESCAPE = value; }
        }

        public OracleSQLPlusSetEscCharCommand SET_ESCCHAR
        {
            get { return (OracleSQLPlusSetEscCharCommand)SystemVariableManager.SET_ESCCHAR; }
            set { SystemVariableManager.SET_ESCCHAR = value; }
        }

        public OracleSQLPlusSetExitcommitCommand SET_EXITCOMMIT
        {
            get { return (OracleSQLPlusSetExitcommitCommand)SystemVariableManager.SET_EXITCOMMIT; }
            set { SystemVariableManager.SET_EXITCOMMIT = value; }
        }

        public OracleSQLPlusSetFeedbackCommand SET_FEEDBACK
        {
            get { return (OracleSQLPlusSetFeedbackCommand)SystemVariableManager.SET_FEEDBACK; }
            set { SystemVariableManager.SET_FEEDBACK = value; }
        }

        public OracleSQLPlusSetFlaggerCommand SET_FLAGGER
        {
            get { return (OracleSQLPlusSetFlaggerCommand)SystemVariableManager.SET_FLAGGER; }
            set { SystemVariableManager.SET_FLAGGER = value; }
        }

        public OracleSQLPlusSetHeadSepCommand SET_HEADSEP
        {
            get { return (OracleSQLPlusSetHeadSepCommand)SystemVariableManager.SET_HEADSEP; }
            set { SystemVariableManager.SET_HEADSEP = value; }
        }

        public OracleSQLPlusSetInstanceCommand SET_INSTANCE
        {
            get { return (OracleSQLPlusSetInstanceCommand)SystemVariableManager.SET_INSTANCE; }
            set { SystemVariableManager.SET_INSTANCE = value; }
        }

        /// <summary>
        /// Wrap reads LINE_SIZE from this command on every call. A value of 0 or less, like empty
        /// text, returns the text unchanged, so wrapping is skipped entirely rather than failing.
        /// </summary>
        public OracleSQLPlusSetLineSizeCommand SET_LINE_SIZE
        {
            get { return (OracleSQLPlusSetLineSizeCommand)SystemVariableManager.SET_LINE_SIZE; }
            set { SystemVariableManager.SET_LINE_SIZE = value; }
        }

        public OracleSQLPlusSetLOBOffsetCommand SET_LOBOFFSET
        {
            get { return (OracleSQLPlusSetLOBOffsetCommand)SystemVariableManager.SET_LOBOFFSET; }
            set { SystemVariableManager.SET_LOBOFFSET = value; }
        }

        public OracleSQLPlusSetLongCommand SET_LONG
        {
            get { return (OracleSQLPlusSetLongCommand)SystemVariableManager.SET_LONG; }
            set { SystemVariableManager.SET_LONG = value; }
        }

        public OracleSQLPlusSetMarkupCommand SET_MARKUP
        {
            get { return (OracleSQLPlusSetMarkupCommand)SystemVariableManager.SET_MARKUP; }
            set { SystemVariableManager.SET_MARKUP = value; }
        }

        public OracleSQLPlusSetNULLCommand SET_NULL
        {
            get { return (OracleSQLPlusSetNULLCommand)SystemVariableManager.SET_NULL; }
            set { SystemVariableManager.SET_NULL = value; }
        }

        public OracleSQLPlusSetRecsepCommand SET_RECSEP
        {
            get { return (OracleSQLPlusSetRecsepCommand)SystemVariableManager.SET_RECSEP; }
            set { SystemVariableManager.SET_RECSEP = value; }
        }

        /// <summary>
        /// The session constructor assigns a new OracleSQLPlusSetRecsepcharCommand to this slot
        /// right after creating the manager, so reads of this property rely on that assignment
        /// having run.
        /// </summary>
        public OracleSQLPlusSetRecsepcharCommand SET_RECSEPCHAR
        {
            get { return (OracleSQLPlusSetRecsepcharCommand)SystemVariableManager.SET_RECSEPCHAR; }
            set { SystemVariableManager.SET_RECSEPCHAR = value; }
        }

        /// <summary>
        /// InitializeConnection calls Reset on this command after a CONNECT when it is on.
        /// SetSessionEnviornment first sets its Session and then calls SetValue(true) only when the
        /// editor asks for server output and the session is connected.
        /// </summary>
        public OracleSQLPlusSetServerOutputCommand SET_SERVEROUTPUT
        {
            get { return (OracleSQLPlusSetServerOutputCommand)SystemVariableManager.SET_SERVEROUTPUT; }
            set { SystemVariableManager.SET_SERVEROUTPUT = value; }
        }

        public OracleSQLPlusSetShowModeCommand SET_SHOWMODE
        {
            get { return (OracleSQLPlusSetShowModeCommand)SystemVariableManager.SET_SHOWMODE; }
            set { SystemVariableManager.SET_SHOWMODE = value; }
        }

        public OracleSQLPlusSetSQLBlanklinesCommand SET_SQLBLANKLINES
        {
            get { return (OracleSQLPlusSetSQLBlanklinesCommand)SystemVariableManager.SET_SQLBLANKLINES; }
            set { SystemVariableManager.SET_SQLBLANKLINES = value; }
        }

        public OracleSQLPlusSetSQLCaseCommand SET_SQLCASE
        {
            get { return (OracleSQLPlusSetSQLCaseCommand)SystemVariableManager.SET_SQLCASE; }
            set { SystemVariableManager.SET_SQLCASE = value; }
        }

        public OracleSQLPlusSetSQLNumberCommand SET_SQLNUMBER
        {
            get { return (OracleSQLPlusSetSQLNumberCommand)SystemVariableManager.SET_SQLNUMBER; }
            set { SystemVariableManager.SET_SQLNUMBER = value; }
        }

        public OracleSQLPlusSetSQLPrefixCommand SET_SQLPREFIX
        {
            get { return (OracleSQLPlusSetSQLPrefixCommand)SystemVariableManager.SET_SQLPREFIX; }
            set { SystemVariableManager.SET_SQLPREFIX = value; }
        }

        public OracleSQLPlusSetSQLPromptCommand SET_SQLPROMPT
        {
            get { return (OracleSQLPlusSetSQLPromptCommand)SystemVariableManager.SET_SQLPROMPT; }
            set { SystemVariableManager.SET_SQLPROMPT = value; }
        }

        public OracleSQLPlusSetSQLTerminatorCommand SET_SQLTERMINATOR
        {
            get { return (OracleSQLPlusSetSQLTerminatorCommand)SystemVariableManager.SET_SQLTERMINATOR; }
            set { SystemVariableManager.SET_SQLTERMINATOR = value; }
        }

        public OracleSQLPlusSetSuffixCommand SET_SUFFIX
        {
            get { return (OracleSQLPlusSetSuffixCommand)SystemVariableManager.SET_SUFFIX; }
            set { SystemVariableManager.SET_SUFFIX = value; }
        }

        /// <summary>
        /// WriteToOutputWindow consults IsOn here: with TERMOUT off, non-error text from a script
        /// file (non-empty CurrentExecutingScriptName) is spooled but not sent to the editor. Text
        /// from the editor's own script and all errors are still sent.
        /// </summary>
        public OracleSQLPlusSetTermoutCommand SET_TERMOUT
        {
            get { return (OracleSQLPlusSetTermoutCommand)SystemVariableManager.SET_TERMOUT; }
            set { SystemVariableManager.SET_TERMOUT = value; }
        }

        public OracleSQLPlusSetTimeCommand SET_TIME
        {
            get { return (OracleSQLPlusSetTimeCommand)SystemVariableManager.SET_TIME; }
            set { SystemVariableManager.SET_TIME = value; }
        }

        public OracleSQLPlusSetTimingCommand SET_TIMING
        {
            get { return (OracleSQLPlusSetTimingCommand)SystemVariableManager.SET_TIMING; }
            set { SystemVariableManager.SET_TIMING = value; }
        }

        /// <summary>
        /// SET_TRIM holds the TrimOut command and SET_TRIMS below holds the TrimSpool command; the
        /// property names do not spell out which is which.
        /// </summary>
        public OracleSQLPlusSetTrimOutCommand SET_TRIM
        {
            get { return (OracleSQLPlusSetTrimOutCommand)SystemVariableManager.SET_TRIM; }
            set { SystemVariableManager.SET_TRIM = value; }
        }

        public OracleSQLPlusSetTrimSpoolCommand SET_TRIMS
        {
            get { return (OracleSQLPlusSetTrimSpoolCommand)SystemVariableManager.SET_TRIMS; }
            set { SystemVariableManager.SET_TRIMS = value; }
        }

        public OracleSQLPlusSetUnderlineCommand SET_UNDERLINE
        {
            get { return (OracleSQLPlusSetUnderlineCommand)SystemVariableManager.SET_UNDERLINE; }
            set { SystemVariableManager.SET_UNDERLINE = value; }
        }

        public OracleSQLPlusSetVerifyCommand SET_VERIFY
        {
            get { return (OracleSQLPlusSetVerifyCommand)SystemVariableManager.SET_VERIFY; }
            set { SystemVariableManager.SET_VERIFY = value; }
        }

        public OracleSQLPlusSetWrapCommand SET_WRAP
        {
            get { return (OracleSQLPlusSetWrapCommand)SystemVariableManager.SET_WRAP; }
            set { SystemVariableManager.SET_WRAP = value; }
        }

        public OracleSQLPlusSetXMLOptimizationCheckCommand SET_XMLOPTIMIZATIONCHECK
        {
            get { return (OracleSQLPlusSetXMLOptimizationCheckCommand)SystemVariableManager.SET_XMLOPTIMIZATIONCHECK; }
            set { SystemVariableManager.SET_XMLOPTIMIZATIONCHECK = value; }
        }

        /// <summary>
        /// Unlike its neighbours, this slot is named XQUERY_SETTINGS rather than SET_XQUERY, on
        /// both the session and the manager.
        /// </summary>
        public OracleSQLPlusSetXQueryCommand XQUERY_SETTINGS
        {
            get { return (OracleSQLPlusSetXQueryCommand)SystemVariableManager.XQUERY_SETTINGS; }
            set { SystemVariableManager.XQUERY_SETTINGS = value; }
        }

        /// <summary>
        /// WHENEVER_SQLERROR and WHENEVER_OSERROR share the type OracleSQLPlusWheneverCommand and
        /// differ only in the manager slot they forward to.
        /// </summary>
        public OracleSQLPlusWheneverCommand WHENEVER_SQLERROR
        {
            get { return (OracleSQLPlusWheneverCommand)SystemVariableManager.WHENEVER_SQLERROR; }
            set { SystemVariableManager.WHENEVER_SQLERROR = value; }
        }

        public OracleSQLPlusWheneverCommand WHENEVER_OSERROR
        {
            get { return (OracleSQLPlusWheneverCommand)SystemVariableManager.WHENEVER_OSERROR; }
            set { SystemVariableManager.WHENEVER_OSERROR = value; }
        }

        /// <summary>
        /// BREAK and COMPUTE below are kept in the manager alongside the SET variables, so
        /// replacing the manager replaces them as well.
        /// </summary>
        public OracleSQLPlusBreakCommand BREAK
        {
            get { return (OracleSQLPlusBreakCommand)SystemVariableManager.BREAK; }
            set { SystemVariableManager.BREAK = value; }
        }

        public OracleSQLPlusComputeCommand COMPUTE
        {
            get { return (OracleSQLPlusComputeCommand)SystemVariableManager.COMPUTE; }
            set { SystemVariableManager.COMPUTE = value; }
        }

        /// <summary>
        /// WriteToOutputWindow appends every non-empty text to this command before the TERMOUT
        /// check, so the spool receives output that TERMOUT OFF hides from the editor.
        /// DumpToOutputWindow sends text without appending it here. TerminateSession disposes this
        /// command before closing the connection.
        /// </summary>
        public OracleSQLPlusSpoolCommand SPOOL
        {
            get { return (OracleSQLPlusSpoolCommand)SystemVariableManager.SPOOL; }
            set { SystemVariableManager.SPOOL = value; }
        }

        /// <summary>
        /// A system variable by name or abbreviation (SHOW, ALTER SESSION SET); null when there is none
        /// </summary>
        public OracleSQLPlusISystemVariable GetSystemVariable(string name)
        {
            // The result is typed as the interface, so a caller needing a concrete command type
            // reads the matching typed property above instead of casting this result.
            return SystemVariableManager.GetVariable(name);
        }

        /// <summary>
        /// All system variables (SHOW ALL)
        /// </summary>
        public List<OracleSQLPlusISystemVariable> GetSystemVariables()
        {
            // The method adds nothing to what the manager returns, so the session-held User,
            // Edition and TIMING appear only if the manager itself lists them.
            return SystemVariableManager.GetVariables();
        }

        #endregion
    }
}
