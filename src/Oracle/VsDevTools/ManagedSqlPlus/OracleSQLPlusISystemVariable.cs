using System;



namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Base for SET system variables. Execute always runs Parse, PreSet, SetValues and PostSet in
    /// that order, so the "old" echo sees the value before the change and the "new" echo sees it
    /// after.
    /// </summary>
    internal abstract class OracleSQLPlusISystemVariable : OracleSQLPlusISQLPlusCommand
    {
        /// <summary>
        /// Old value actual old value only need while printing when SHOW command is fired. 
        /// SHOW command can be fierd before set or after set. Hence need to have backup.
        /// </summary>
        Commands.ShowModeBehavior oldValueofSetShowMode = Commands.ShowModeBehavior.Off;

        protected string m_Name;

        /// <summary>
        /// Whether Show is supported. If it is support descendents of this clss can allow it to be shown.User ell before or after set or just off 
        /// </summary>
        internal bool ShowSupported
        {
            get { return m_ShowSupported; }
        }

        protected bool m_ShowSupported = true;

        /// <summary>
        /// Store is supported. Certain system variable can't be stored e.g. EXIT, COMPATABILITY etc
        /// Child class can allow to be stored or set afterwards.
        /// This restriction can be further improved based on more conditions .e.g based on version of sqlplus and oracle.
        /// </summary>
        internal bool StoreSupported
        {
            get { return m_StoreSupported; }
        }

        protected bool m_StoreSupported = true;

        // following need to be kept may be or may have to be changed.
        protected SET_COMMAND_TYPE SET_COMMAND_TYPE
        {
            // Not all classes needs it but  still keep it there.
            // Retrieceve readoly values in most cases.
            get;
            set;
        }
        public virtual string Name
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// Whether alter session supported or not.
        /// </summary>
        internal virtual bool SupportsAlterSession
        {
            // After a successful ALTER SESSION, the statement executor updates only variables
            // whose override returns true here.
            get { return false; }
        }
        /// <summary>
        /// Executes.
        /// </summary>
        /// <param name="iSQLCommand"></param>
        /// <param name="sQLPLUSSession"></param>
        /// <returns></returns>
        public override OracleSQLPlusIResultContainer Execute(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            Session = sQLPLUSSession;
            // Parse runs first, so a parse error is thrown before any old-value echo and before
            // any value changes.
            Object result = Parse(iSQLCommand);
            PreSet(iSQLCommand, sQLPLUSSession);
            SetValues(iSQLCommand, result, sQLPLUSSession);
            PostSet(iSQLCommand, sQLPLUSSession);
            return GetResult(iSQLCommand);
        }

        protected virtual OracleSQLPlusIResultContainer GetResult(OracleSQLPlusISQLCommand iSQLCommand)
        {// no error
            return new OracleSQLPlusResultContainer(iSQLCommand);
        }

        /// <summary>
        /// Dumps value if show mode is after.
        /// Derived class should override it to give access to actual variable value.
        /// </summary>
        /// <param name="iSQLCommand"></param>
        protected virtual void PostSet(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // The mode is read again after SetValues. When the command itself changes SHOWMODE,
            // the new mode decides whether "new:" is echoed.
            if ((sQLPLUSSession.SET_SHOWMODE.ShowMode == Commands.ShowModeBehavior.After) ||
               (sQLPLUSSession.SET_SHOWMODE.ShowMode == Commands.ShowModeBehavior.Both))
            {
                sQLPLUSSession.DumpToOutputWindow(iSQLCommand, String.Format("new: {0}\r\n", this.ToString()), false, false, null);
            }
        }

        /// <summary>
        ///  Actual value for other set commands.Except System variable this should be overriden
        /// </summary>
        protected virtual void SetValues(OracleSQLPlusISQLCommand command, Object result, OracleSQLPlusSession sQLPLUSSession)
        {

        }

        /// <summary>
        /// Dumps value if show mode is before.
        /// </summary>
        /// <param name="iSQLCommand"></param>
        private void PreSet(OracleSQLPlusISQLCommand iSQLCommand, OracleSQLPlusSession sQLPLUSSession)
        {
            // The mode is captured before SetValues, so a SET SHOWMODE command decides its "old:"
            // echo by the previous mode.
            oldValueofSetShowMode = sQLPLUSSession.SET_SHOWMODE.ShowMode;
            if (oldValueofSetShowMode == Commands.ShowModeBehavior.Before ||
            oldValueofSetShowMode == Commands.ShowModeBehavior.Both)
            {
                // The old value comes from the session's registered variable under Name, not from
                // this instance.
                sQLPLUSSession.DumpToOutputWindow(iSQLCommand, String.Format("old: {0}\r\n", sQLPLUSSession.SystemVariableManager.GetVariableByFullName(Name).ToString()), false, false, null);
            }
        }

        /// <summary>
        /// This will be implemented by derieved class to get desired object that reprents value.
        /// Parse as the name suggest shield parse the raw comand text. I think sniffing of syntax should be moved into parse.
        /// e.g. where @@,@,START and could be any other parameters for the command. 
        /// </summary>
        /// <param name="iSQLCommand"></param>
        /// <param name="Result"></param>
        /// <returns></returns>
        protected virtual Object Parse(OracleSQLPlusISQLCommand iSQLCommand)
        {
            // By default the raw command text is passed through unchanged as the result handed to
            // SetValues.
            return iSQLCommand.ModifiedSQL;
        }

        /// <summary>
        /// Return command text that need to be used when store varaible option is used.
        /// </summary>
        internal virtual string StoreString
        {
            // For example, an on/off variable named ECHO that is on stores "set echo ON".
            get { return String.Format("set {0}", this.ToString()); }
        }

        /// <summary>
        /// For command that should be supported by alter session.{PDB level system variable.}
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sQLPLUSSession"></param>
        internal virtual void UpdateForAlterSession(OracleSQLPlusISQLCommand command, OracleSQLPlusSession sQLPLUSSession)
        {
            // Unlike Execute, this skips PreSet and PostSet, so no SHOWMODE echo is written. It
            // also leaves Session unassigned.
            Object result = Parse(command);
            SetValues(command, result, sQLPLUSSession);
        }

    }

}
