/*
 * Models the statements parsed from a SQL*Plus script and sends each one down the right execution
 * path. OracleSQLPlusSQLCommand holds a statement's text, its type, subtype and result
 * classification, its source positions, binds, properties and output messages. Its PreExecute,
 * Execute and PostExecute send SQL*Plus-class statements, and any XQuery subtype, through a lazily
 * resolved OracleSQLPlusISQLPlusCommand handler, and all other statements through
 * OracleSQLPlusHelper. Changing StmtSubType drops the cached handler, so the next CommandLogic
 * access resolves one for the new subtype. The compound command runs its children in order and
 * gathers their results into one container, and the instance provider hands out copies of
 * registered templates.
 */
using Oracle.Tools.Shared.Stackparser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// OracleSQLPlusISQLPlusCommand represents a sqlplus command executed within the sqlplus code base (not as part of sql script processing)
    ///
    /// </summary>
    internal abstract class OracleSQLPlusISQLPlusCommand
    {
        private Func<int> m_GetNextCommandStartIndex;
        /// <summary>
        /// When set, the owning OracleSQLPlusSQLCommand's CanExecute reports false for the
        /// statement.
        /// </summary>
        private bool m_IgnoreCommand = false;
        /// <summary>
        /// The statement this handler acts on, assigned through SetInternalCommand; the default
        /// PreExecute and PostExecute pass this stored command to the helper, not one supplied by
        /// the caller.
        /// </summary>
        private OracleSQLPlusISQLCommand sqlCommand;

        /// <summary>
        /// The statement is passed in explicitly here, so Execute does not depend on the command
        /// stored through SetInternalCommand.
        /// </summary>
        public abstract OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession);
        public Func<int> GetNextCommandStartIndex { get => m_GetNextCommandStartIndex;
                                                   protected set => m_GetNextCommandStartIndex = value; }
        public bool IgnoreCommand { get => m_IgnoreCommand; set => m_IgnoreCommand = value; }

        public OracleSQLPlusISQLPlusCommand() { }
        public OracleSQLPlusISQLCommand GetCommand()
        {
            return this.sqlCommand;
        }
        internal void SetInternalCommand(OracleSQLPlusISQLCommand command)
        {
            this.sqlCommand = command;
        }
        /// <summary>
        /// OracleSQLPlusSQLCommand.PreExecute calls this before the handler's own PreExecute, so
        /// Session is already set when pre-execution runs.
        /// </summary>
        internal void SetSessionProperty(OracleSQLPlusSession session)
        {
            this.Session = session;
        }
        /// <summary>
        /// The base handler returns an empty pattern; subclasses may override it to supply their
        /// own.
        /// </summary>
        internal virtual string GetKeywordRegex()
        {
            return string.Empty;
        }
        public OracleSQLPlusSession Session
        {
            get;set;
        }

        internal virtual void PreExecute(OracleSQLPlusSession session)
        {
            OracleSQLPlusHelper.PreExecute(session, this.sqlCommand);
        }

        internal virtual void PostExecute(OracleSQLPlusSession session, OracleSQLPlusIResultContainer resultContainer)
        {
            OracleSQLPlusHelper.PostExecute(session, this.sqlCommand, resultContainer);
        }

    }

    internal class OracleSQLPlusSQLCommand : OracleSQLPlusISQLCommand
    {
        /// <summary>
        /// Kept in step with BatchCommandOutput, which is always its inverse.
        /// </summary>
        public bool IsUserInputNeeded { get; set; } = false;

        public bool BatchCommandOutput => !IsUserInputNeeded;

        public bool IsCommandProcessingComplete { get; set; }

        public IReadOnlyList<IOutputItem> OutputMessages => m_OutputMessages;

        public ZalraNia.Services.ScriptExecutionService.Contracts.ScriptExecutionMessageType Type { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// Read-only to callers through OutputMessages; AddOutputMessages never stores a null item.
        /// </summary>
        private List<IOutputItem> m_OutputMessages = new List<IOutputItem>();
        
        public IImplictResultSet ImplicitResults { get; set; } = new ImplictResultSet();
        public const String SCRIPTTABLE = "/*SQLDEV:SCRIPTTABLE*/";

        private IList<object> m_binds = new List<object>();

        private bool m_isExecutable = true;
        private bool m_isRunnable = true;
        /// <summary>
        /// Null unless assigned; the text constructor sets it to the same value as the original
        /// SQL.
        /// </summary>
        private string m_modifiedSQL = null;
        private string m_ObjectType = "";
        /// <summary>
        /// A value of -1 means no line has been assigned; Lines is derived from the end and start
        /// fields.
        /// </summary>
        private int m_origEndLine = -1;
        private int m_origStartLine = -1;
        private string m_origSQL = null;
        /// <summary>
        /// Values are added only when the key is absent, so the first value stored for a key is
        /// kept.
        /// </summary>
        private Dictionary<string, object> m_properties = new Dictionary<string, object>();
        private string m_stmtProperty;
        private OracleSQLPlusStmtResultType m_stmtResultType;
        private OracleSQLPlusStmtSubType m_stmtSubType;
        private string m_stmtTerminator;
        private OracleSQLPlusStmtType m_stmtType;
        /// <summary>
        /// Created on first access by ResultsToShowAfterCommandStatusOutput.
        /// </summary>
        private StringBuilder m_resultsToShowAfterCommandStatusOutput;

        private OracleSQLPlusISQLPlusCommand commandLogic;
        bool m_canExecute = true;

        private List<KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>> m_substitutionVariables = new List<KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>>();

        /// <summary>
        /// Original and modified text start out equal. The subtype keeps its default value 0, and
        /// CanExecute treats 0 as not executable until the statement is classified.
        /// </summary>
        public OracleSQLPlusSQLCommand(string origSQL)
        {
            m_origSQL = origSQL;
            ModifiedSQL = origSQL;
        }

        /// <summary>
        /// No SQL text is assigned, so OrigSQL and ModifiedSQL stay null until they are set.
        /// </summary>
        public OracleSQLPlusSQLCommand(OracleSQLPlusStmtType stmtType, OracleSQLPlusStmtSubType stmtSubType, OracleSQLPlusStmtResultType stmtResultType, bool stmtExecutable = true)
        {
            m_stmtType = stmtType;
            m_stmtSubType = stmtSubType;
            m_stmtResultType = stmtResultType;
            m_isExecutable = stmtExecutable;
        }

        /// <summary>
        /// Copies only the classification and the executable flag, and uses the source's
        /// ModifiedSQL as the new OrigSQL. ModifiedSQL stays null, line numbers stay -1, binds,
        /// properties and substitution variables start empty, and no handler is carried over.
        /// </summary>
        public OracleSQLPlusSQLCommand(OracleSQLPlusSQLCommand cmd)
        {
            m_stmtType = cmd.StmtType;
            m_stmtSubType = cmd.StmtSubType;
            m_stmtResultType = cmd.ResultsType;
            m_isExecutable = cmd.Executable;
            m_origSQL = cmd.ModifiedSQL;
        }

        /// <summary>
        /// Created with room for 1024 characters on first read, so callers never get null.
        /// </summary>
        public virtual StringBuilder ResultsToShowAfterCommandStatusOutput
        {
            get
            {
                if (m_resultsToShowAfterCommandStatusOutput == null)
                {
                    m_resultsToShowAfterCommandStatusOutput = new StringBuilder(1024);
                }
                return m_resultsToShowAfterCommandStatusOutput;

            }
        }

        /// <summary>
        /// The setter replaces the whole list; addBind appends to whichever list is current.
        /// </summary>
        public virtual IList<object> Binds
        {
            get { return m_binds; }
            set { m_binds = value; }
        }

        /// <summary>
        /// Tests the enum member's name, not its value, so any subtype whose name begins with
        /// G_S_CREATE_ matches, whatever its statement class.
        /// </summary>
        public virtual bool CreateCmd
        {
            get
            {
                if (StmtSubType.ToString().StartsWith("G_S_CREATE_"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same name-prefix test as CreateCmd, limited to statements of the PL/SQL class.
        /// </summary>
        public virtual bool CreatePLSQLCmd
        {
            get
            {
                if (StmtType == OracleSQLPlusStmtType.G_C_PLSQL)
                {
                    if (StmtSubType.ToString().StartsWith("G_S_CREATE_"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Same name-prefix test as CreateCmd, limited to statements of the SQL class.
        /// </summary>
        public virtual bool CreateSQLCmd
        {
            get
            {
                if (StmtType == OracleSQLPlusStmtType.G_C_SQL)
                {
                    if (StmtSubType.ToString().StartsWith("G_S_CREATE_"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// An alias of OrigEndLine, so setting either one changes both; StartLine works the same
        /// way with OrigStartLine.
        /// </summary>
        public virtual int EndLine
        {
            get { return OrigEndLine; }
            set { this.OrigEndLine = value; }
        }

        public virtual bool Executable
        {
            get { return m_isExecutable; }
            set { m_isExecutable = value; }
        }

        /// <summary>
        /// The difference between end and start, not an inclusive count: start 10 and end 12 give
        /// 2, and both left at -1 give 0. The setter discards its value.
        /// </summary>
        public virtual int Lines
        {
            get { return OrigEndLine - OrigStartLine; }
            set { }
        }

        public virtual String ModifiedSQL
        {
            get { return m_modifiedSQL; }
            set { m_modifiedSQL = value; }
        }

        public String ObjectType
        {
            get { return m_ObjectType; }
            set { m_ObjectType = value; }
        }

        public virtual int OrigEndLine
        {
            get { return m_origEndLine; }
            set { m_origEndLine = value; }
        }

        public virtual String OrigSQL
        {
            get { return m_origSQL; }
            set { m_origSQL = value; }
        }

        public virtual int OrigStartLine
        {
            get { return m_origStartLine; }
            set { m_origStartLine = value; }
        }

        /// <summary>
        /// An alias of StmtResultType, backed by the same field.
        /// </summary>
        public virtual OracleSQLPlusStmtResultType ResultsType
        {
            get { return StmtResultType; }
            set { StmtResultType = value; }
        }

        public virtual bool Runnable
        {
            get { return m_isRunnable; }
            set { m_isRunnable = value; }
        }

        /// <summary>
        /// Sql and ModifiedSQL share one field, as do SQLOrig and OrigSQL.
        /// </summary>
        public virtual String Sql
        {
            get { return ModifiedSQL; }
            set { ModifiedSQL = value; }
        }

        public virtual String SQLOrig
        {
            get { return OrigSQL; }
            set { OrigSQL = value; }
        }

        /// <summary>
        /// A name-prefix test, so G_S_SET_UNKNOWN also counts as a SET command when the class is
        /// G_C_SQLPLUS.
        /// </summary>
        public virtual bool SqlPlusSetCmd
        {
            get
            {
                if (StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS)
                {
                    if (StmtSubType.ToString().StartsWith("G_S_SET"))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public virtual int StartLine
        {
            get { return OrigStartLine; }
            set { OrigStartLine = value; }
        }

        /// <summary>
        /// These absolute positions are stored separately and are not tied to StartLine or
        /// OrigStartLine.
        /// </summary>
        public int AbsoluteStartLine
        {
            get;set;
        }

        public int AbsoluteStartColumn
        {
            get;
            set;
        }
        /// <summary>
        /// Never returns null; an unset terminator reads as an empty string.
        /// </summary>
        public virtual String StatementTerminator
        {
            get
            {
                if (m_stmtTerminator == null)
                {
                    return "";
                }
                return m_stmtTerminator;
            }
            set { m_stmtTerminator = value; }
        }

        /// <summary>
        /// StmtClass, StmtExecutable and StmtId are aliases of StmtType, Executable and
        /// StmtSubType, so setting StmtId also clears the cached handler.
        /// </summary>
        public virtual OracleSQLPlusStmtType StmtClass
        {
            get { return StmtType; }
            set { StmtType = value; }
        }

        public virtual bool StmtExecutable
        {
            get { return m_isExecutable; }
            set { m_isExecutable = value; }
        }

        public virtual OracleSQLPlusStmtSubType StmtId
        {
            get { return StmtSubType; }
            set { StmtSubType = value; }
        }

        public virtual String StmtProperty
        {
            get { return m_stmtProperty; }
            set { m_stmtProperty = value; }
        }

        public virtual OracleSQLPlusStmtResultType StmtResultType
        {
            get { return m_stmtResultType; }
            set { m_stmtResultType = value; }
        }

        public virtual OracleSQLPlusStmtSubType StmtSubType
        {
            get
            {
                return m_stmtSubType;
            }
            // The handler is cleared only when the value really changes; assigning the same
            // subtype keeps the current handler.
            set
            {
                if (value != m_stmtSubType)
                {
                    m_stmtSubType = value;
                    CommandLogic = null;
                }
            }
        }

        public virtual OracleSQLPlusStmtType StmtType
        {
            get
            {
                return m_stmtType;
            }
            set
            {
                m_stmtType = value;
            }
        }
        /// <summary>
        /// Once any condition here holds, the stored flag becomes false and stays false until the
        /// setter assigns true, even if the subtype later changes. A subtype of 0 alone is enough,
        /// and that also covers a lone "." SQL*Plus line. Reading this property can resolve the
        /// handler through CommandLogic.
        /// </summary>
        public virtual Boolean CanExecute
        {
            get
            {
                if (String.Equals(Sql, ".")
                         && StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS && StmtSubType == 0
                    || StmtSubType == OracleSQLPlusStmtSubType.G_S_SET_UNKNOWN || StmtSubType == 0
                    || ((CommandLogic != null) && CommandLogic.IgnoreCommand)
                    )
                    m_canExecute = false;

                return m_canExecute;
            }
            set
            {
                m_canExecute = value;
            }
        }

        public virtual void addBind(Object o)
        {
            this.m_binds.Add(o);
        }
        /// <summary>
        /// Equality compares positions, original text and the three classification values; modified
        /// text, binds and properties are ignored.
        /// </summary>
        public override bool Equals(object sqlcommand)
        {
            if (!(sqlcommand is OracleSQLPlusSQLCommand))
            {
                return false;
            }
            OracleSQLPlusSQLCommand test = (OracleSQLPlusSQLCommand)sqlcommand;
            if (test.StartLine == this.StartLine && test.EndLine == this.EndLine && String.Equals(test.OrigSQL, this.OrigSQL) && test.StmtType == this.StmtType
                    && test.StmtSubType == this.StmtSubType && test.StmtResultType == this.StmtResultType)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value.
        /// </summary>
        public virtual object getProperty(String key)
        {
            if (!this.m_properties.ContainsKey(key))
            {
                return null;
            }
            return this.m_properties[key];
        }

        public virtual List<KeyValuePair<string, List<OracleSQLPlusSubstitutionVariable>>> substitutionVariables { get => m_substitutionVariables; set => m_substitutionVariables = value; }

        /// <summary>
        /// A second call with a key that already exists is ignored and does not overwrite the
        /// stored value.
        /// </summary>
        public virtual void setProperty(String key, Object value)
        {
            if (!this.m_properties.ContainsKey(key))
            {
                this.m_properties.Add(key, value);
            }
        }

        /// <summary>
        /// Returns the original text, which is null for commands created with the
        /// classification-only constructor.
        /// </summary>
        public override String ToString()
        {
            return OrigSQL;
        }

        public bool IsComment
        {
            get
            {
                bool c = false;
                if ((this.StmtType == OracleSQLPlusStmtType.G_C_COMMENT) || (this.StmtType == OracleSQLPlusStmtType.G_C_MULTILINECOMMENT) || (this.StmtType == OracleSQLPlusStmtType.G_C_OLDCOMMENT))
                    c = true;
                return c;
            }
        }


        /// <summary>
        /// The getter resolves a handler through OracleSQLPlusCommandExecutor.GetSQLPlusCommand
        /// only for SQL*Plus statements that have none yet. For any other statement it returns null
        /// unless one was assigned, and Execute relies on that null to choose the helper's
        /// executor.
        /// </summary>
        internal OracleSQLPlusISQLPlusCommand CommandLogic
        {
            get
            {
                SetSQLPlusCommand();
                return this.commandLogic;
            }
            set => this.commandLogic = value;
        }
        /// <summary>
        /// For SQL*Plus statements, the support check runs first and can throw before the handler
        /// receives the session and runs its pre-execution. Only OracleSQLPlusException is caught;
        /// any other exception type propagates to the caller.
        /// </summary>
        public virtual void PreExecute(OracleSQLPlusSession session)
        {
            try
            {
                OracleSQLPlusUnsupportedCommandHandler unsupportedCommandExceptionHandler = new OracleSQLPlusUnsupportedCommandHandler();
                if (IsSQLPlusCommand())
                {
                    unsupportedCommandExceptionHandler.ValidateCommandSupported(this);
                    CommandLogic.SetSessionProperty(session);
                    CommandLogic.PreExecute(session);
                }
                else
                {
                    OracleSQLPlusHelper.PreExecute(session, this);
                }
            }
            catch (OracleSQLPlusException exception)
            {
                if (exception.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_COMMAND_IGNORED
                    || exception.ErrorCode == OracleSQLPlusErrorCode.UNKNOWN_COMMAND_BEGINNING_IGNORED)
                {
                    // Reclassifying as G_S_UNKNOWN clears the cached handler through the
                    // StmtSubType setter, and pre-execution then takes the generic helper path.
                    this.StmtSubType = OracleSQLPlusStmtSubType.G_S_UNKNOWN;
                    OracleSQLPlusHelper.PreExecute(session, this);
                }
                else if (OracleSQLPlusHelper.IsUnsupportedCommand(exception)){
                    OracleSQLPlusHelper.PreExecute(session, this);
                }
            }
        }

        /// <summary>
        /// Uses the same routing test as PreExecute; the handler is resolved lazily here if it was
        /// not resolved earlier.
        /// </summary>
        public virtual void PostExecute(OracleSQLPlusSession session, OracleSQLPlusIResultContainer result)
        {
            if (IsSQLPlusCommand())
            {
            
                CommandLogic.PostExecute(session, result);
            }
            else
            {
                OracleSQLPlusHelper.PostExecute(session, this, result);
            }
        }

        /// <summary>
        /// Any non-null handler wins, including one assigned directly to CommandLogic. Otherwise
        /// the helper supplies an executor, and a null executor makes this method return null.
        /// </summary>
        public virtual OracleSQLPlusIResultContainer Execute(OracleSQLPlusSession session)
        {
            if (this.CommandLogic != null)
            {
                return this.CommandLogic.Execute(this, session);
            }
            else
            {
                var executor = OracleSQLPlusHelper.GetExecutor(this, session);
                return executor?.Execute();
            }
        }

        private void SetSQLPlusCommand()
        {
            if (IsSQLPlusCommand() && this.commandLogic == null)
            {
                this.commandLogic = OracleSQLPlusCommandExecutor.GetSQLPlusCommand(this);

            }
        }

        /// <summary>
        /// An XQuery subtype is treated as a SQL*Plus command whatever its statement class.
        /// </summary>
        private bool IsSQLPlusCommand()
        {
            return (StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS || StmtSubType == OracleSQLPlusStmtSubType.G_S_XQUERY);
        }

        public void AddOutputMessages(IOutputItem outputItem)
        {
            if(outputItem != null)
                m_OutputMessages.Add(outputItem);
        }

        public void ClearOutputMessages()
        {
            m_OutputMessages.Clear();
        }

        /// <summary>
        /// Reads the field directly; comments, terminator-character statements and compound
        /// statements are excluded, and every other subtype allows substitution.
        /// </summary>
        public Boolean SupportsSubstitution
        {
            get
            {
                switch (this.m_stmtSubType)
                {
                    case OracleSQLPlusStmtSubType.G_S_COMMENT_SQL:
                    case OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS:
                    case OracleSQLPlusStmtSubType.G_S_SQLTERMINATOR_CHAR:
                    case OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR_CHAR:
                    case OracleSQLPlusStmtSubType.G_S_COMPOUND_STATEMENT:
                        return false;
                    default:
                        return true;
                }
            }
        }

        private string m_DisplaySQL;
        /// <summary>
        /// Falls back to OrigSQL while unset; assigning null restores that fallback.
        /// </summary>
        public string DisplaySQL
        {
            get { return m_DisplaySQL == null ? OrigSQL : m_DisplaySQL; }

            set { m_DisplaySQL = value; }
        }

        public bool NestedCommand { get => m_NestedCommand; set => m_NestedCommand = value; }

        /// <summary>
        /// True only for the SQL*Plus class, except its INPUT and EXECUTE subtypes; every other
        /// class returns false.
        /// </summary>
        public bool IsCMDSEPSupported
        {
            get
            {
                if (this.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS)
                {
                    if (this.StmtSubType == OracleSQLPlusStmtSubType.G_S_INPUT || this.StmtSubType == OracleSQLPlusStmtSubType.G_S_EXECUTE)
                        return false;
                }
                if (this.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS)
                    return true;

                return false;
            }
        }

        public QueryInfo LinkQueryInfo { get; set; }
        public bool Unsupported { get; set; }
        public Exception UnsupportedReason { get; set; }
        public string ScriptPath { get; internal set; }

        private bool m_NestedCommand;
    }

    /// <summary>
    /// 
    /// A compound command - such as a create package + create package body
    /// 
    /// </summary>
    internal class OracleSQLPlusSQLCompoundCommand : OracleSQLPlusSQLCommand
    {
        /// <summary>
        /// Internal, so code in the assembly can add to it directly and bypass the null check in
        /// addCommand.
        /// </summary>
        internal IList<OracleSQLPlusSQLCommand> m_Commands = new List<OracleSQLPlusSQLCommand>();

        /// <summary>
        /// Through the base copy constructor, the compound copies the source's classification, and
        /// the source's modified text becomes its original text.
        /// </summary>
        public OracleSQLPlusSQLCompoundCommand(OracleSQLPlusSQLCommand sqlCommand) : base(sqlCommand)
        {
        }

        public OracleSQLPlusSQLCompoundCommand(OracleSQLPlusStmtType stmtType, OracleSQLPlusStmtSubType stmtSubType,
                                               OracleSQLPlusStmtResultType stmtResultType, Boolean executable = true) :
                                               base(stmtType, stmtSubType, stmtResultType, executable)
        {
        }

        public OracleSQLPlusSQLCompoundCommand(String SQLCommandText) : base(SQLCommandText)
        {
        }
        public virtual IList<OracleSQLPlusSQLCommand> Commands
        {
            get { return m_Commands; }
        }

        /// <summary>
        /// Null commands are dropped silently.
        /// </summary>
        public virtual void addCommand(OracleSQLPlusSQLCommand cmd)
        {
            if (cmd != null)
            {
                this.m_Commands.Add(cmd);
            }
        }

        /// <summary>
        /// Each child in turn is converted to a QueryInfo, linked to it and registered with the
        /// session's QueryResultsManager before its PreExecute. A child whose CanExecute is false
        /// is skipped, and a null result gets no PostExecute. Each result's Command is set before
        /// PostExecute. For example, with three children where the second cannot execute, Payload
        /// holds two containers in child order.
        /// </summary>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusSession session)
        {
            OracleSQLPlusIResultContainer cr = new OracleSQLPlusResultContainer();
            List<OracleSQLPlusIResultContainer> crl = new List<OracleSQLPlusIResultContainer>();

            foreach (var m_Command in this.m_Commands)
            {
                var queryInfo = OracleSQLPlusHelper.ConvertToQueryInfo(m_Command);
                m_Command.LinkQueryInfo = queryInfo;
                session.QueryResultsManager.AddQuery(queryInfo);

                m_Command.PreExecute(session);

                if (m_Command.CanExecute)
                {
                    OracleSQLPlusIResultContainer rc = m_Command.Execute(session);

                    if (rc != null)
                    {
                        rc.Command = m_Command;
                        m_Command.PostExecute(session, rc);
                        crl.Add(rc);
                    }
                }
            }

            cr.Payload = crl;

            return cr;
        }

        /// <summary>
        /// Pre- and post-execution of the compound itself always go to the helper and never resolve
        /// a handler; its children get their own calls inside Execute.
        /// </summary>
        public override void PreExecute(OracleSQLPlusSession session)
        {
            OracleSQLPlusHelper.PreExecute(session, this);
        }

        public override void PostExecute(OracleSQLPlusSession session, OracleSQLPlusIResultContainer result)
        {
            OracleSQLPlusHelper.PostExecute(session, this, result);
        }

        /// <summary>
        /// Always true, and assignments are ignored, so the compound is executed whatever its
        /// subtype.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                return true;
            }
            set
            {
                /* read only */
            }
        }
    }

    /// <summary>
    /// 
    /// The sql command instance.  Used by the parser to generate new sql command being created
    /// 
    /// </summary>
    internal class OracleSQLPlusSQLCommandInstanceProvider : Dictionary<string, OracleSQLPlusSQLCommand>
    {
        public OracleSQLPlusSQLCommandInstanceProvider()
        {
        }

        /// <summary>
        /// Hides the dictionary indexer only when called through this type: a missing key yields
        /// null instead of throwing, and a hit yields a new copy built by the copy constructor. The
        /// stored template is therefore never handed out, and the copy's OrigSQL is the template's
        /// ModifiedSQL.
        /// </summary>
        internal new OracleSQLPlusSQLCommand this[string key]
        {
            get
            {
                OracleSQLPlusSQLCommand cmd = this.ContainsKey(key) ? base[key] : null;
                if (cmd == null)
                    return null;
                return new OracleSQLPlusSQLCommand(cmd);
            }
        }
    }
}
