/*
 * Turns the result of each executed SQL*Plus statement into output, one
 * OracleSQLPlusIFormattingService implementation per kind of statement. Each Format call receives
 * the session, the command and a result container whose Payload object is cast to the type that
 * formatter expects. Most formatters build and return text. The select and implicit-result
 * formatters instead register each DbDataReader with session.QueryResultsManager, attach a
 * data-results message to the command, optionally save the rows to the spool file, and return an
 * empty string. The slash formatter asks the session for the inner statement's formatter and
 * delegates to it, and the tracing service forwards log calls to Logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using Oracle.Tools.Shared.Stackparser;
using ZalraNia.Infrastructure;
using Oracle.Tools.Shared.DataModel;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// To process output data from Select sql statements
    /// </summary>
    internal class OracleSQLPlusSelectStatementFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// Builds a record format and a column header from the reader's columns, then hands them to
        /// QueryResultsManager together with the reader and the SET LONG and SET NULL values. It
        /// blocks until the data-results message is ready and attaches that message to the command,
        /// so the rows travel through the command's output messages rather than through the
        /// returned string.
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            // This is a direct cast, so a payload that is not a DbDataReader throws
            // InvalidCastException here.
            DbDataReader reader = (DbDataReader)result.Payload;
            OracleUILTextQueryResult queryResult = new OracleUILTextQueryResult(session.Provider);
            QueryInfo queryInfo = OracleSQLPlusHelper.ConvertToQueryInfo(sqlCommand);
            string dataRecordFormat = queryResult.GetDataRecordFormat(sqlCommand, reader, session.Provider, false, session);
            string headerString = OracleUILTextQueryResult.GetHeader(queryResult.GetColumnsFromReader(reader, session.Provider, false, session), session);
            session.QueryResultsManager.AddQueryAndResults(queryInfo, reader, session.SET_LONG.Value, headerString, dataRecordFormat, session.Provider, session.SET_NULL.NullText);
            // GetAwaiter().GetResult() blocks the calling thread and rethrows any failure as the
            // original exception rather than as an AggregateException.
            ScriptExecutionDataEventParams dataResultSetMessage = session.QueryResultsManager.PrepareDataResultsMessage(queryInfo).GetAwaiter().GetResult();            
            sqlCommand.AddOutputMessages(dataResultSetMessage);
            // Takes the first entry of this query's results, whose Key is the result id used for
            // the spool save below; ElementAt(0) throws if the collection is empty.
            KeyValuePair<string, ZalraNia.Services.ScriptExecutionService.QueryResult> columnInfosQueryResult = session.QueryResultsManager.GetQuery(queryInfo.Id).QueryResults.ElementAt(0);
            if (!String.IsNullOrEmpty(session.SPOOL.SpoolFile))
            {
                // Buffered spool text is flushed before the result rows are saved into the same
                // spool file; Wait() blocks, and any failure is wrapped in an AggregateException.
                session.SPOOL.Flush(true);
                session.QueryResultsManager.SaveQueryResultAsync(queryInfo.Id, columnInfosQueryResult.Key, session.SPOOL.SpoolFile).Wait();
            }
            queryResult.Dispose();
            // The empty string means the caller receives no plain text, because the rows were
            // already delivered as an output message.
            return string.Empty;
        }
    }

    /// <summary>
    /// To proces output data from all sql statement.
    /// </summary>
    internal class OracleSQLPlusSimpleFormatter : Oracle.VsDevTools.ManagedSqlPlus.OracleSQLPlusIFormattingService
    {        
        /// <summary>
        /// Uses the container's ToString, which for OracleSQLPlusResultContainer is the payload
        /// text or an empty string, and makes sure the text ends with a newline. For example,
        /// "Table dropped." becomes "Table dropped." followed by Environment.NewLine, while a null
        /// container returns "".
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            string output = string.Empty;
            if (result != null)
            {
                output = result.ToString();
                // Empty output is left empty so that no lone blank line is produced.
                if (!string.IsNullOrEmpty(output) && !output.EndsWith(Environment.NewLine))
                {
                    output += Environment.NewLine;
                }
            }            
            return output;
        }
    }

    /// <summary>
    /// Process result strngs for all sql statements without output support. 
    /// ie. Create Table, Alter Table etc
    /// </summary>
    internal class OracleSQLPlusGenericSuccessFormatter : OracleSQLPlusIFormattingService
    {
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            // Returns the same constant for every command and result, and ignores all three
            // arguments.
            return OracleSQLPlusConstants.STATEMENT_SUCCESSFULLY_EXECUTED;
        }
    }
    
    /// <summary>
    /// Process result strngs for all non select PLSQL statement execution using  '/' command.
    /// </summary>
    internal class OracleSQLPlusSlashCommandFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// The payload holds the result container of the statement that '/' re-ran, and the work is
        /// delegated to the formatter the session picks for that inner statement. A null inner
        /// result returns "".
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {            
            // This is a direct cast, so a payload that is neither null nor a result container
            // throws InvalidCastException.
            OracleSQLPlusIResultContainer slashCommandResult = (OracleSQLPlusIResultContainer)result.Payload;
            if (slashCommandResult != null)
            {
                OracleSQLPlusIFormattingService outputFormatter = session.GetFormatter(slashCommandResult.Command, slashCommandResult);
                bool isSelectStatement = slashCommandResult.Command.StmtType == OracleSQLPlusStmtType.G_C_SQL && slashCommandResult.Command.StmtSubType == OracleSQLPlusStmtSubType.G_S_SELECT;
                // For a SELECT or an XQUERY statement, the outer slash command is passed in, so
                // the data-results messages added by the delegated formatter end up on the command
                // that was actually executed. Every other statement is formatted with its own
                // command.
                if ((slashCommandResult.Command.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS && (slashCommandResult.Command.StmtSubType == OracleSQLPlusStmtSubType.G_S_XQUERY)) || isSelectStatement)
                {
                    return outputFormatter.Format(session, result.Command, slashCommandResult);
                }
                else
                {
                    return outputFormatter.Format(session, slashCommandResult.Command, slashCommandResult);
                }
            }
            return string.Empty;
        }      
    }

    /// <summary>
    /// Process result strings for Spool Command execution
    /// </summary>
    internal class OracleSQLPlusSpoolCommandFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// Expects a Tuple&lt;string, string&gt; payload and outputs only Item2, adding a newline
        /// if it does not already end with one. Any other payload type, or an empty Item2, gives
        /// "".
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            string output = string.Empty;            
            Tuple<string, string> spoolRes = result.Payload as Tuple<string, string>;            
            if (spoolRes != null && !string.IsNullOrEmpty(spoolRes.Item2))
            {
                // Append new line if ends not contain already
                if (spoolRes.Item2.EndsWith(Environment.NewLine, StringComparison.OrdinalIgnoreCase))
                {
                    output = spoolRes.Item2;
                }
                else
                {
                    output = spoolRes.Item2 + Environment.NewLine;
                }
            }
            return output;
        }
    }

    /// <summary>
    /// Process Static response strings for different sql commands
    /// </summary>
    internal class OracleSQLPlusStaticResponseProvider : OracleSQLPlusIFormattingService
    {        
        /// <summary>
        /// Maps the statement subtype to a fixed confirmation message, where BEGIN and PL/SQL label
        /// blocks share the anonymous-block message. A subtype that matches none of the branches
        /// leaves the text empty.
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer result)
        {
            string outputstring = string.Empty;
            if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_GRANT)
            {
                outputstring = OracleSQLPlusConstants.GRANT_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_REVOKE)
            {
                outputstring = OracleSQLPlusConstants.REVOKE_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_BEGIN || sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_PLSQLLABEL)
            {
                outputstring = OracleSQLPlusConstants.ANONYMOUSPL_SQL_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_COMMIT)
            {
                outputstring = OracleSQLPlusConstants.COMMIT_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_ROLLBACK_SQL)
            {
                outputstring = OracleSQLPlusConstants.ROLLBACK_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_SET_ROLE)
            {
                outputstring = OracleSQLPlusConstants.SET_ROLE_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_CALL)
            {
                outputstring = OracleSQLPlusConstants.CALL_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_FLASHBACK)
            {
                outputstring = OracleSQLPlusConstants.FLASHBACK_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_EXPLAIN)
            {
                outputstring = OracleSQLPlusConstants.EXPLAIN_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_LIBRARY)
            {
                outputstring = OracleSQLPlusConstants.CREATE_LIBRARY_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_CREATE_DATABASE_LINK)
            {
                outputstring = OracleSQLPlusConstants.CREATE_DATABASE_LINK_OUTPUT;
            }
            else if (sqlCommand.StmtSubType == OracleSQLPlusStmtSubType.G_S_SET_TRANSACTION)
            {
                outputstring = OracleSQLPlusConstants.SET_TRANSACTION;
            }

            // The newline is added in every case, so an unmatched subtype returns just
            // Environment.NewLine.
            outputstring = outputstring + Environment.NewLine;
            return outputstring;
        }
    }

    /// <summary>    
    /// Process result strings to display Bind Variable details for Variable command
    /// </summary>
    internal class OracleSQLPlusVariableCommandFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// Format 'VARIABLE name' outptut
        /// </summary>
        private const string VARIABLE_COMMAND_OUTPUT_FORMAT = "{0}          {1}";
        /// <summary>
        /// Produces text only in Display mode, writing two lines per bind variable that put the
        /// literal labels "variable" and "datatype" before the variable's name and display type.
        /// Other modes, or a payload of a different type, return "".
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            StringBuilder sb = new StringBuilder();
            Tuple<List<OracleSQLPlusBindVariable>, VariableCommandMode> variableCommandResult = result.Payload as Tuple<List<OracleSQLPlusBindVariable>, VariableCommandMode>;
            if (variableCommandResult != null && variableCommandResult.Item2 == VariableCommandMode.Display )
            {
                if (variableCommandResult.Item1 != null && variableCommandResult.Item1.Count > 0)
                {
                    foreach (var var in variableCommandResult.Item1)
                    {
                        sb.AppendLine(string.Format(VARIABLE_COMMAND_OUTPUT_FORMAT, "variable", var.Name));
                        sb.AppendLine(string.Format(VARIABLE_COMMAND_OUTPUT_FORMAT, "datatype", var.DisplayDataType));
                    }
                }
                else
                {
                    // Display mode with a null or empty list throws instead of returning text.
                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PRINT_COMMAND_NO_BIND_VARIABLES_OUTPUT, null);
                }
            }
            return sb.ToString();
        }
    }

    /// <summary>    
    /// Process result strings to SHOW command system variables details for Variable command
    /// </summary>
    internal class OracleSQLPlusShowCommandFormatter : OracleSQLPlusIFormattingService
    {
      
        /// <summary>
        /// The payload pairs a list of (requested name, system variable) tuples with an
        /// error-report tuple. The errors section is written first, then each variable's ToString
        /// on its own line. A null variable means the requested name was not recognised, so the
        /// unknown-option message for SHOW is written using that name.
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            StringBuilder sb = new StringBuilder();
            Tuple<List<Tuple<string,OracleSQLPlusISystemVariable>>,Tuple<List<Error>, string, string,string>> showCommandResult = result.Payload as Tuple<List<Tuple<string,OracleSQLPlusISystemVariable>>, Tuple<List<Error>, string, string,string>>;
            if (showCommandResult != null)
            {
                sb.Append(FormatErrors(session, showCommandResult.Item2));
                List<Tuple<string, OracleSQLPlusISystemVariable>> systemVars = showCommandResult.Item1;
                if (systemVars != null && systemVars.Count > 0)
                {
                    foreach (var var in systemVars)
                    {
                        if (var.Item2 != null)
                        {
                            sb.AppendLine(var.Item2.ToString());
                        }
                        else if (var.Item2 == null)
                        {
                            //Unknown Command
                            sb.AppendLine(OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_OPTION, new object[] { "SHOW", var.Item1 }).Message);
                        }
                    }
                }
            }
            var output = sb.ToString();
            if (!string.IsNullOrEmpty(output))
            {
                // TrimEnd with the newline characters removes the whole trailing run of CR and LF
                // characters, so any number of line breaks at the end are stripped, not only one.
                output = output.TrimEnd(Environment.NewLine.ToCharArray());
            }
            return output;
        }
        /// <summary>
        /// Expects the error-report tuple as (errors, object name, owner, object type). When the
        /// owner equals the session user, ignoring case, the heading leaves out the schema. A null
        /// tuple returns "", and a null or empty error list writes the no-errors line.
        /// </summary>
        public string FormatErrors(OracleSQLPlusSession session, Tuple<List<Error>, string, string,string> errorRes)
        {
            // This is the width of the single space that separates the LINE/COLUMN field from the
            // message text.
            int ERROR_START_PLACE = 1;
            StringBuilder sb = new StringBuilder();
            if (errorRes != null)
            {
                List<Error> errors = errorRes.Item1;
                string name = errorRes.Item2;
                string owner = errorRes.Item3;
                string type = errorRes.Item4;
                if (errors != null && errors.Count > 0)
                {
                    if (string.Equals(owner, session.User.Value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        sb.Append(string.Format(OracleSQLPlusConstants.SHOW_ERRORS_FOR_OBJECT_NOSCHMEA, name, type));
                    }
                    else
                    {
                        sb.Append(string.Format(OracleSQLPlusConstants.SHOW_ERRORS_FOR_OBJECT, name, owner, type));
                    }
                    sb.Append(OracleSQLPlusConstants.NEW_LINE);
                    string formatString = string.Format("{0}/{1}", "LINE", "COLUMN");
                    // "LINE/COLUMN" is 11 characters long, and that width pads every position
                    // field so the messages line up under the word ERROR.
                    int startIndexMessageText = formatString.Length;
                    sb.Append(string.Format("{0, -" + startIndexMessageText.ToString() + "}", formatString));
                    sb.Append(OracleSQLPlusConstants.SPACE);
                    sb.Append("ERROR");
                    sb.Append(OracleSQLPlusConstants.NEW_LINE);
                    // The rule is the field width in dashes, a space, and then LINE_SIZE - 12
                    // dashes, so with LINE_SIZE 80 it is 11 + 1 + 68 = 80 characters. A LINE_SIZE
                    // below 12 makes the dash count negative, and new string then throws.
                    sb.Append(
                        string.Format("{0, -" + startIndexMessageText.ToString() + "}", new string('-', startIndexMessageText)) +
                        OracleSQLPlusConstants.SPACE +
                        new string('-', session.SET_LINE_SIZE.LINE_SIZE - (startIndexMessageText + 1)));
                    sb.Append(OracleSQLPlusConstants.NEW_LINE);

                    foreach (var err in errors)
                    {
                        sb.Append(string.Format("{0, -" + startIndexMessageText.ToString() + "}", String.Format("{0}/{1}", err.LineNumber, err.ColumnNumber)));
                        sb.Append(OracleSQLPlusConstants.SPACE);
                        if (!string.IsNullOrEmpty(err.Message))
                        {
                            List<string> messageLines = OracleSQLPlusHelper.SplitTextOnNewLine(err.Message, true, true).ToList();
                            for(int i=0; i < messageLines.Count; i++)
                            {
                                // Each line of the message is word-wrapped to LINE_SIZE - 12
                                // characters, which is the room left after the position field and
                                // the separator.
                                List<string> messages = OracleSQLPlusSetServerOutputCommand.GetWordWrappedOutput(messageLines[i],
                                                       session.SET_LINE_SIZE.LINE_SIZE - (startIndexMessageText +
                                                                                       ERROR_START_PLACE)).ToList();
                                for (int j = 0; j < messages.Count; j++)
                                {
                                    string errorText = messages[j];                                    
                                    // Only the first wrapped piece of the first message line
                                    // shares a line with the position. Every later piece is
                                    // indented 12 spaces (11 of padding plus the separator) so it
                                    // sits under the ERROR column.
                                    if (i== 0 && j == 0)
                                    {
                                        sb.Append(errorText);
                                        sb.Append(OracleSQLPlusConstants.NEW_LINE);
                                    }
                                    else
                                    {
                                        sb.Append(string.Format("{0, -" + startIndexMessageText.ToString() + "}", OracleSQLPlusConstants.SPACE));
                                        sb.Append(OracleSQLPlusConstants.SPACE);
                                        sb.Append(errorText);
                                        sb.Append(OracleSQLPlusConstants.NEW_LINE);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    sb.AppendLine(OracleSQLPlusConstants.NO_ERRORS);
                }
            }
            return sb.ToString();
        }     
    }

    /// <summary>
    /// To process set autotrace output data
    /// </summary>
    internal class OracleSQLPlusAutoTraceFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// Reads only the table named "TableData" from the DataSet payload and writes one line per
        /// row, with each non-null cell wrapped in single spaces. A missing table, or a payload
        /// that is not a DataSet, gives "".
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            StringBuilder sb = new StringBuilder();
            var autoTraceResult = result.Payload as DataSet;
            if(autoTraceResult != null)
            {             
                DataTable tableData = autoTraceResult.Tables.Contains("TableData") ? autoTraceResult.Tables["TableData"] : null;
                if (tableData != null)
                {
                    //AutoTrace Results
                    foreach (DataRow row in tableData.Rows)
                    {
                        foreach (DataColumn col in tableData.Columns)
                        {
                            if(row[col] != null && row[col] != DBNull.Value)
                            {
                                sb.Append(OracleSQLPlusConstants.SPACE);
                                sb.Append(row[col]);
                                sb.Append(OracleSQLPlusConstants.SPACE);
                            }
                        }
                        sb.Append(OracleSQLPlusConstants.NEW_LINE);
                    }
                }

                // The payload DataSet is disposed here, so it must not be read again after Format
                // returns.
                autoTraceResult.Dispose();
            }
            return sb.ToString();
        }
        /// <summary>
        /// Renders the statistics DataSet through the same UI text-result formatting as query
        /// output and returns its string form.
        /// </summary>
        public static string FormatStatistics(OracleSQLPlusSession session, OracleSQLPlusIResultContainer result)
        {
            var statistics = result.Payload as DataSet;            
            // for statistics result reuse the UI logic for getting executing formatted results out here.
            OracleUILTextQueryResult queryResult = new OracleUILTextQueryResult(session.Provider);
            var sb = queryResult.ProcessDataSet(session, statistics, false, null, false);
            queryResult.Dispose();
            return sb.ToString();
        }
    }
    
    /// <summary>
    /// To process analyze & truncate sql command output data
    /// </summary>
    internal class OracleSQLPlusAnalyzeTruncateOutputFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// Only an OracleSQLPlusSQLCommand produces text; its ObjectType fills the {0} slot of the
        /// ANALYZE or TRUNCATE format. Any other subtype gets an empty format, and string.Format on
        /// "" returns "", so the result is just a newline.
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {            
            string outputString = string.Empty;
            OracleSQLPlusSQLCommand sqlCommand = command as OracleSQLPlusSQLCommand;
            if(sqlCommand != null)
            {
                string objectType = string.Empty;
                objectType = sqlCommand.ObjectType;
                outputString = string.Format(GetOutputFormat(sqlCommand.StmtSubType), objectType) + Environment.NewLine;
            }
            return outputString;
        }
        private string GetOutputFormat(OracleSQLPlusStmtSubType oracleSQLPlusStmtSubType)
        {
            string outputFormat = string.Empty;
            if(oracleSQLPlusStmtSubType == OracleSQLPlusStmtSubType.G_S_ANALYZE)
            {                
                outputFormat = OracleSQLPlusConstants.ANALYZE_OUTPUT_FORMAT;
            }
            else if(oracleSQLPlusStmtSubType == OracleSQLPlusStmtSubType.G_S_TRUNCATE)
            {
                outputFormat = OracleSQLPlusConstants.TRUNCATE_OUTPUT_FORMAT;
            }
            return outputFormat;
        }
    }

    /// <summary>
    /// Formatter for the sql comment command
    /// </summary>
    internal class OracleSQLPlusCommentSQLCommandFormatter : OracleSQLPlusIFormattingService
    {
        private const string format = "Comment created."; 

        /// <summary>
        /// Returns the fixed confirmation followed by a newline, whatever the command and result
        /// are.
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            return format + Environment.NewLine;
        }
    }

    /// <summary>
    /// To process implicit resultset formatting
    /// </summary>
    internal class OracleSQLPlusImplicitResultSetFormatter : OracleSQLPlusIFormattingService
    {
        /// <summary>
        /// Goes through the implicit result readers in list order and registers each one exactly as
        /// the select formatter does. Each message is named with ImplicitResultSetName plus a
        /// 1-based index and marked as an implicit ref cursor. Without any implicit results nothing
        /// is registered, and the method always returns "".
        /// </summary>
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand sqlCommand, OracleSQLPlusIResultContainer resultContainer)
        {            
            if(resultContainer!= null && resultContainer.ImplicitResults != null && resultContainer.ImplicitResults.ImplictResultExist())
            {
                // display data of each statement                
                IImplictResultSet implicitResultSet = resultContainer.ImplicitResults;
                OracleUILTextQueryResult queryResult = new OracleUILTextQueryResult(session.Provider);
                for (int i = 0; i < (implicitResultSet.ImplicitResultSetList.Count); i++)
                {
                    DbDataReader reader = implicitResultSet.ImplicitResultSetList[i];                        
                    // A QueryInfo is converted from the same command once for every reader.
                    QueryInfo queryInfo = OracleSQLPlusHelper.ConvertToQueryInfo(sqlCommand);
                    string dataRecordFormat = queryResult.GetDataRecordFormat(sqlCommand, reader, session.Provider, false, session);
                    string headerString = OracleUILTextQueryResult.GetHeader(queryResult.GetColumnsFromReader(reader, session.Provider, false, session), session);
                    session.QueryResultsManager.AddQueryAndResults(queryInfo, reader, session.SET_LONG.Value, headerString, dataRecordFormat, session.Provider, session.SET_NULL.NullText);
                    ScriptExecutionDataEventParams dataResultSetMessage = session.QueryResultsManager.PrepareDataResultsMessage(queryInfo).GetAwaiter().GetResult();
                    // For example, the second reader (i = 1) gets the constant followed by "2".
                    dataResultSetMessage.BindVariableName = OracleSQLPlusConstants.ImplicitResultSetName + (i + 1).ToString();
                    dataResultSetMessage.IsImplicitRefCursor = true;
                    sqlCommand.AddOutputMessages(dataResultSetMessage);
                    if (!String.IsNullOrEmpty(session.SPOOL.SpoolFile))
                    {
                        // When spooling, the set's name and a blank line are written to the spool
                        // file before the buffer is flushed and the rows are saved. The save uses
                        // the command's LinkQueryInfo id and the message's QueryResultId.
                        session.SPOOL.Append($"{dataResultSetMessage.BindVariableName}{Environment.NewLine}{Environment.NewLine}");
                        session.SPOOL.Flush(true);
                        session.QueryResultsManager.SaveQueryResultAsync(sqlCommand.LinkQueryInfo.Id, dataResultSetMessage.QueryResultId, session.SPOOL.SpoolFile).Wait();
                    }
                }
                queryResult.Dispose();
            }
            return string.Empty;
        }       
    }
    
    /// <summary>
    /// OracleSQLPlusTracingService is to trace any errors to the output of a file
    /// </summary>
    internal class OracleSQLPlusTracingService : OracleSQLPlusITracingService
    {        
        /// <summary>
        /// Trace error message with error code to the log file
        /// </summary>
        public void LogErrorEntry(string source, string description, int errorCode)
        {
            // The parts are joined with no separators, so source "Src", description "failed" and
            // code 42 are logged as "Srcfailed42".
            Logger.Error(source + description + errorCode);
        }

        /// <summary>
        /// Trace exception message to the log file
        /// </summary>
        public void LogExceptionEntry(string source, string description, Exception ex)
        {
            // Only the exception is passed to Logger; source and description are not logged.
            Logger.Log(ex);
        }

        /// <summary>
        /// Trace information message to the log file
        /// </summary>
        public void LogInformationEntry(string source, string description)
        {
            Logger.Log(source, description);
        }

        /// <summary>
        /// Trace warning message with ewarning code to the log file
        /// </summary>
        public void LogWarningEntry(string source, string description, int errorCode)
        {
            // This joins the parts the same way as LogErrorEntry, with no separators.
            Logger.Warning(source + description + errorCode);
        }
    }
}
