/*
 * Renders the output of a PRINT command for each requested bind variable. A variable that is not a
 * ref cursor, or a ref cursor that cannot be printed, is written as text: its name, a dash rule
 * and its formatted value. A printable ref cursor is fetched through the session's query results
 * manager and added to the command as an output message. It is also saved to the spool file when
 * spooling is on, and the variable is then reset. Failures are reported per variable, and the
 * collected text is wrapped by the session before it is returned.
 */
using Oracle.Tools.Shared.Stackparser;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    class OracleSQLPlusPrintCommandFormatter : OracleSQLPlusIFormattingService
    {
        public string Format(OracleSQLPlusSession session, OracleSQLPlusISQLCommand command, OracleSQLPlusIResultContainer result)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The payload must be a tuple of a name-to-variable dictionary and a print mode. Only
            // the dictionary is read here.
            var printvars = result.Payload as Tuple<Dictionary<string, OracleSQLPlusBindVariable>, PrintCommandMode>;
            // A payload of the wrong type, a null dictionary or an empty dictionary leads to the
            // exception thrown in the else branch.
            if (printvars != null && printvars.Item1 != null && printvars.Item1.Count > 0)
            {                
                foreach (var bindVariable in printvars.Item1)
                {
                    // A name that maps to a null value is reported as not declared instead of
                    // being printed.
                    if (bindVariable.Value != null)
                    {
                        try
                        {
                            //This will only execute the query if the print command is actually going to print something out
                            bool pLSQLRefcursorPrintNotPossible = bindVariable.Value.PLSQLType == Oracle.Management.Omo.PLSQLType.PLSQL_REFCURSOR && !bindVariable.Value.CanPrint;
                            bool plsqlNotRefCursor = bindVariable.Value.PLSQLType != Oracle.Management.Omo.PLSQLType.PLSQL_REFCURSOR;
                            // Text output covers every non-ref-cursor variable and any ref cursor
                            // whose CanPrint is false. Only a printable ref cursor takes the query
                            // path.
                            if (pLSQLRefcursorPrintNotPossible || plsqlNotRefCursor)
                            {
                                sb.AppendLine(bindVariable.Key);
                                // Each text entry has the variable name, a line of 15 dashes, then
                                // FormattedValue, each on its own line.
                                sb.Append('-', 15);
                                sb.AppendLine();
                                sb.AppendLine(bindVariable.Value.FormattedValue);
                            }
                            else
                            {
                                //for each query header, a separate message is expected.
                                //Hence a distinct guid is passed to the query results manager in each iteration

                                string ownerUri = Guid.NewGuid().ToString();
                                // Blocks until the asynchronous fetch finishes, so Format stays
                                // synchronous. The Guid is new on each pass of the loop.
                                var pm = session.QueryResultsManager.GetBindVariableResults(bindVariable.Value.Command.LinkQueryInfo, bindVariable.Value,ownerUri).GetAwaiter().GetResult();
                                pm.BindVariableName = bindVariable.Value.Name;                           
                                // The fetched ref cursor rows go to the command's output messages,
                                // not into the returned string.
                                command.AddOutputMessages(pm);

                                // The spool is flushed before the query results are saved to the
                                // same spool file, and the save is waited on before moving to the
                                // next variable.
                                if (!string.IsNullOrEmpty(session.SPOOL.SpoolFile))
                                {
                                    //The spool file also has to be updated with the print command queryresults 
                                    session.SPOOL.Flush(true);
                                    session.QueryResultsManager.SaveQueryResultAsync(bindVariable.Value.Command.LinkQueryInfo.Id,
                                        bindVariable.Value.CurrentResultSetId, session.SPOOL.SpoolFile).Wait();
                                }
                                // Reset runs only after a successful fetch and spool. An exception
                                // earlier in the block skips it.
                                bindVariable.Value.Reset();
                            }
                        }
                        catch
                        {
                            // Any exception is turned into one error line for this variable, and
                            // the loop goes on with the rest.
                            sb.AppendLine(String.Format(OracleSQLPlusErrorMessages.PRINT_COMMAND_PRINTING_ERROR, bindVariable.Key));
                        }
                    }
                    else
                    {
                        // The not-declared message is added to the same text as the successful
                        // entries, so the other variables still print.
                        sb.AppendLine(String.Format(OracleSQLPlusErrorMessages.PRINT_COMMAND_BIND_VARIABLE_NOT_DECLARED, bindVariable.Key));
                    }
                }
                // The whole output, including any error lines, is passed through session.Wrap as a
                // single string.
                return session.Wrap(sb.ToString(), isContinueOnNewLine: true);                
            }
            else
            {
                // Throws instead of returning text, so an empty or malformed payload shows up as
                // an error rather than blank output.
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.PRINT_COMMAND_NO_BIND_VARIABLES_OUTPUT);
            }          
        }

        
    }
}
