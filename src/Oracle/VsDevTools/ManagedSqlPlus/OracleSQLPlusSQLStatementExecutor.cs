/*
 * Executes one SQL or PL/SQL statement through an ADO.NET DbCommand that the constructor creates
 * after validating the session's connection. Execute subscribes to the session Cancel event, sets
 * LOB and LONG fetch sizes, binds session bind variables by name and applies SQLCASE. It then
 * opens a reader for SELECT and XQUERY subtypes, or runs a non-query for anything else. After an
 * ALTER statement it parses name=value pairs and pushes each one into any matching system variable
 * that supports alter session. Output binds, implicit result sets and SQLCODE are then updated,
 * and parameters and the cancel handler are cleared on every exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using ZalraNia.ManagedSqlPlus;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSQLPlusSQLStatementExecutor : OracleSQLPlusStatementExecutor, IDisposable
    {
        /// <summary>
        /// Makes Dispose run its release logic once.
        /// </summary>
        private bool m_Disposed;

        private DbCommand m_Command;
        /// <summary>
        /// The reader is also the result payload, and Dispose disposes it, so the payload must be
        /// consumed before this executor is disposed.
        /// </summary>
        private DbDataReader m_Reader;

        internal OracleSQLPlusSession sessionContext { get; set; }

        public OracleSQLPlusSQLStatementExecutor(OracleSQLPlusISQLCommand cmd, OracleSQLPlusSession sqlSession)
        {
            // Validation comes first because the next lines use UilConn to create the command.
            OracleSQLPlusHelper.ValidateConnection(sqlSession);
            command = cmd;
            sessionContext = sqlSession;
            m_Command = sessionContext.UilConn.CreateCommand(sessionContext);
            // Takes ModifiedSQL, the text that substitution rewrites, rather than the statement's
            // original text.
            m_Command.CommandText = command.ModifiedSQL;
        }

        public override OracleSQLPlusIResultContainer Execute()
        {
            var resultContainer = new OracleSQLPlusResultContainer(command);
            try
            {
                //event subscription - cancel event.
                SetCancel();

                // The LOB and LONG initial fetch sizes both come from the single SET LONG value.
                sessionContext.Provider.SetDbProviderCommandInitialLOBFetchSize(m_Command, sessionContext.SET_LONG.Value);
                sessionContext.Provider.SetDbProviderCommandInitialLongFetchSize(m_Command, sessionContext.SET_LONG.Value);

                // Parameters are rebuilt from scratch on each Execute, because
                // DoBindVariableAssociation clears them first.
                DoBindVariableAssociation(command, m_Command, sessionContext);
                // Binding by name matches placeholders to parameters by name, not by the order in
                // which Binds lists them.
                sessionContext.Provider.SetDbProviderCommandBindByName(m_Command, true);

                // Sql Case conversion

                if (command.StmtType == OracleSQLPlusStmtType.G_C_SQL || command.StmtType == OracleSQLPlusStmtType.G_C_PLSQL)
                {
                    // Only SQL and PL/SQL statement types are case-converted. Other types run with
                    // their text unchanged.
                    m_Command.CommandText = sessionContext.SET_SQLCASE.ChangeCase(m_Command.CommandText);
                }

                //FB10219061 - Addressing special case where ALTER SESSION SET command cannot be detected to change DB connection layer if it fails with ORA-12018.
                int errorNumber = 0;
                // Actual execution of SQL statement. 


                if (command.StmtSubType == OracleSQLPlusStmtSubType.G_S_SELECT || command.StmtSubType == OracleSQLPlusStmtSubType.G_S_XQUERY)
                {
                    // The reader is left open and unread here. Fetching happens wherever the
                    // payload is consumed.
                    m_Reader = m_Command.ExecuteReader();
                    //sizeIt
                    sessionContext.Provider.SetRowsToFetchFromDB(m_Reader, sessionContext.SET_ARRAYSIZE.ArraySize);
                    resultContainer.Payload = m_Reader;
                }
                else
                {
                    try
                    {
                        // For non-queries the payload is the affected-row count returned by
                        // ExecuteNonQuery.
                        resultContainer.Payload = m_Command.ExecuteNonQuery();
                        sessionContext.ResetRecentlyCreatedOrAlteredObjectIfOld(m_Command);
                    }
                    catch (Exception ex)
                    {
                        // The number is captured before rethrowing so that the finally block can
                        // still decide whether to sync system variables. The exception itself goes
                        // on to the outer catch.
                        errorNumber = sessionContext.Provider.GetErrorNumber(ex);
                        throw;
                    }
                    finally
                    {
                        //FB10219061 - Addressing special case where ALTER SESSION SET command cannot be detected to change DB connection layer if it fails with ORA-12018. 
                        if (command.StmtType == OracleSQLPlusStmtType.G_C_SQL && command.StmtSubType == OracleSQLPlusStmtSubType.G_S_ALTER)
                        {
                            //No errors or alter session changed value of a system variable.
                            if (errorNumber == 0 || errorNumber == 97)
                            {
                                // Any failure while syncing is logged and swallowed, so it cannot
                                // replace the statement's own result or exception.
                                try
                                {
                                    // Lazy groups split the text after "alter session set" into
                                    // repeated name=value pairs, with each value ending at the
                                    // first whitespace or line end. Example: "alter session set
                                    // a=1 b=2" captures variables "a" and "b" and values "1 " and
                                    // "2".
                                    string altersessionRegex = "alter\\s+session\\s+set\\s+((?<variable>(.+?))=(?<value>(.+?(\\s|$))))+";
                                    Regex regex = new Regex(altersessionRegex, RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
                                    // Matching runs on CommandText as executed, that is, after any
                                    // SQLCASE conversion.
                                    Match match = regex.Match(m_Command.CommandText);
                                    if (match != null && match.Success)
                                    {
                                        // Because the outer group repeats, Captures holds one
                                        // entry per pair in text order, so index i in variables
                                        // pairs with index i in values.
                                        CaptureCollection sysVariables = match.Groups["variable"].Captures;
                                        CaptureCollection values = match.Groups["value"].Captures;

                                        for (int i = 0; i < sysVariables.Count && i < sysVariables.Count; i++)
                                        {
                                            string var = sysVariables[i].Value.Trim();
                                            // Trim removes the whitespace that each value capture
                                            // ends with.
                                            string val = values[i].Value.Trim();
                                            if (var.Length > 0 && val.Length > 0)
                                            {
                                                // Names with no system variable, or whose variable
                                                // lacks SupportsAlterSession, are skipped.
                                                OracleSQLPlusISystemVariable systemVariable = sessionContext.GetSystemVariable(var.ToUpper());
                                                if (systemVariable != null && systemVariable.SupportsAlterSession)
                                                {
                                                    // A synthetic "set NAME VALUE" command is built so
                                                    // that the variable's own Parse reads it as if the
                                                    // user had typed it. For the pair a=1 the text is
                                                    // "set a 1".
                                                    OracleSQLPlusISQLCommand command = new OracleSQLPlusSQLCommand(OracleSQLPlusStmtType.G_C_SQL, OracleSQLPlusStmtSubType.G_S_SET, OracleSQLPlusStmtResultType.G_R_NONE, false);
                                                    command.ModifiedSQL = String.Format("set {0} {1}", var, val);
                                                    try
                                                    {
                                                        // Each variable is updated on its own. If one fails
                                                        // it is logged and the loop moves on to the next
                                                        // pair.
                                                        systemVariable.UpdateForAlterSession(command, sessionContext);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        sessionContext.TracingService.LogExceptionEntry("OracleSQLPlusSQLStatementExecutor.Execute", "Error on calling OracleSQLPlusISystemVariable.UpdateForAlterSession", ex);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    sessionContext.TracingService.LogExceptionEntry("OracleSQLPlusSQLStatementExecutor.Execute", "Error on updating system varialbe for ALTER SESSION", ex);
                                }
                            }
                        }
                    }
                }
                // Reached only on success. Output and InputOutput parameter values are copied back
                // into session variables.
                UpdateBindVariables(command, m_Command, sessionContext);
                UpdateImplictResultSets(command, m_Command, sessionContext, resultContainer);

                // A successful statement resets SQLCODE to "0". The catch below stores the
                // provider's error number instead.
                sessionContext.SQLCODE.Value = "0";
            }
            catch (Exception exceptions)
            {
                sessionContext.SQLCODE.Value = sessionContext.Provider.GetErrorNumber(exceptions).ToString();
                // On either overflow error the session buffer is reset before the exception is
                // rethrown.
                if (sessionContext.Provider.IsBufferOverFlow_ORU_10027OrLineLengthOverFlow_ORU_10028(exceptions))
                {
                    //ORA-10027: buffer overflow, limit of %s bytes
                    sessionContext.ResetBuffer();
                }
                throw;
            }
            finally
            {
                // Clearing on every exit detaches the session's reused DBParameter objects from
                // this command. Removing the handler stops later Cancel events from reaching this
                // command.
                m_Command.Parameters.Clear();
                RemoveCancelHandler();
            }
            return resultContainer;
        }

        /// <summary>
        /// Each ref cursor the provider reports becomes a reader in ImplicitResults, in list order.
        /// A null list adds nothing.
        /// </summary>
        private void UpdateImplictResultSets(OracleSQLPlusISQLCommand command, DbCommand dbCommand, OracleSQLPlusSession sessionContext, OracleSQLPlusIResultContainer resultContainer)
        {
            List<object> implictScros = sessionContext.Provider.GetDbProviderImplicitRefCursors(dbCommand);
            if (implictScros != null)
            {
                foreach (object scro in implictScros)
                {
                    DbDataReader reader = sessionContext.Provider.GetDataReaderFromRefCursor(scro);
                    resultContainer.ImplicitResults.AddResultSet(reader);
                }
            }
        }

        /// <summary>
        /// Cancels the running command and then unsubscribes, so a repeated Cancel event is not
        /// handled again by this executor.
        /// </summary>
        private void CancelCommand(object sender, EventArgs args)
        {

            if (m_Command != null)
            {
                m_Command.Cancel();
            }
            RemoveCancelHandler();
        }
        private void RemoveCancelHandler()
        {
            // A new delegate can remove the earlier one because delegates for the same method and
            // instance compare equal. Removing one that is not subscribed does nothing, so
            // repeated calls have no further effect.
            sessionContext.Cancel -= new CancelEventHandler(CancelCommand);
        }


        /// <summary>
        /// Every bind name is compared, ignoring case, with every Output or InputOutput parameter.
        /// The value is stored under the parameter's spelling of the name.
        /// </summary>
        private static void UpdateBindVariables(OracleSQLPlusISQLCommand command, DbCommand dbCommand, OracleSQLPlusSession sessionContext)
        {
            foreach (string variableName in command.Binds)
            {
                foreach (DbParameter parameter in dbCommand.Parameters)
                {
                    if (parameter.Direction == ParameterDirection.Output || parameter.Direction == ParameterDirection.InputOutput)
                    {
                        if (String.Equals(variableName, parameter.ParameterName, StringComparison.OrdinalIgnoreCase))
                        {
                            sessionContext.SetVariableValue(parameter.ParameterName, parameter.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only binds that are non-empty strings and defined in the session are added. The
        /// session's own DBParameter is reused, loaded with the current value and set to
        /// InputOutput so that UpdateBindVariables can read back whatever the statement writes.
        /// </summary>
        private static void DoBindVariableAssociation(OracleSQLPlusISQLCommand command, DbCommand dbCommand, OracleSQLPlusSession sqlSession)
        {
            dbCommand.Parameters.Clear();
            foreach (object bindVariable in command.Binds)
            {
                string varName = bindVariable as string;
                if (!string.IsNullOrEmpty(varName))
                {
                    if (sqlSession.IsBindVariableDefined(varName))
                    {
                        OracleSQLPlusBindVariable userBindVariable = sqlSession.GetBindVariable(varName);
                        userBindVariable.DBParameter.Value = userBindVariable.Value;
                        userBindVariable.DBParameter.Direction = ParameterDirection.InputOutput;
                        dbCommand.Parameters.Add(userBindVariable.DBParameter);
                    }
                }
            }
        }

        /// <summary>
        /// Paired with RemoveCancelHandler, which runs in Execute's finally block, in CancelCommand
        /// and in Dispose.
        /// </summary>
        private void SetCancel()
        {
            sessionContext.Cancel += new CancelEventHandler(CancelCommand);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool userDisposed)
        {
            // Later calls return here without touching the already released command.
            if (m_Disposed)
                return;

            if (userDisposed)
            {
                // Managed resources are released only when Dispose is called directly with
                // userDisposed true.
                this.m_Command.Dispose();
                this.m_Command = null;

                this.m_Reader?.Dispose();
                this.m_Reader = null;

                RemoveCancelHandler();

            }

            m_Disposed = true;
        }

    }
}
