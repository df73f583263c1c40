/*
 * Provides static helpers shared by the services. DeleteDirectory removes a directory tree
 * depth-first and logs failures instead of throwing them. FetchSourceTypeErrorText reads a
 * database object's compile errors and returns both a readable status text and a list of
 * Diagnostic objects built by ConvertErrorToDiagnostic. Small helpers quote identifiers and encode
 * '[' in column names. IsConnectionLost classifies failures. The three task-list methods keep one
 * List<Task> per owner URI in a caller-supplied ConcurrentDictionary and guard it with a
 * caller-supplied lock object, which every call for that dictionary must share.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using ZalraNia.Services.LanguageService.Contracts;
using ZalraNia.Services.ScriptExecutionService.Contracts;
using ZalraNia.Services.Workspace.Contracts;
using ZalraNia.Infrastructure;
using ZalraNia.Localization;

namespace ZalraNia.Utilities
{
    class Utils
    {
        /// <summary>
        /// Deletes subdirectories first, so each directory is empty by the time its own Delete
        /// runs. A file or directory that cannot be deleted is logged and skipped. Its parent then
        /// stays non-empty, and that parent's Delete fails and is logged too, so the tree can be
        /// left partly deleted.
        /// </summary>
        public static void DeleteDirectory(DirectoryInfo dir)
        {
            if (!dir.Exists)
            {
                return;
            }
            foreach (DirectoryInfo subDir in dir.EnumerateDirectories())
            {
                DeleteDirectory(subDir);
            }
            foreach (FileInfo file in dir.GetFiles())
            {
                // FileInfo.Delete refuses read-only files, so the attribute is cleared first.
                file.IsReadOnly = false;
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            }
            try
            {
                // The non-recursive Delete only succeeds on an empty directory, which the two
                // loops above are meant to produce.
                dir.Delete();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Fetches Errors for the code object that exists in the Data Base.
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="provider">Database provider</param>
        /// <param name="objName">Object Name</param>
        /// <param name="ddexType">Object Type</param>
        /// <param name="objSchema">Object Schema</param>
        public static Tuple<string, List<Diagnostic>> FetchSourceTypeErrorText(DbConnection conn,
                                                                               DbProvider provider,
                                                                               string objName,
                                                                               OracleDDEXObjectTypes ddexType,
                                                                               string objSchema)
        {
            // Maps the DDEX object type to the schema object type string, then delegates to the
            // string overload.
            string objectType = CommonMethods.GetSchemaObjectTypeFromDDEXType(ddexType);
            return FetchSourceTypeErrorText(conn, provider, objName, objectType, objSchema);
        }
        public static Tuple<string, List<Diagnostic>> FetchSourceTypeErrorText(DbConnection conn,
                                                                               DbProvider provider,
                                                                               string objName,
                                                                               string objectType,
                                                                               string objSchema)
        {
            // A null result is tolerated below and yields an empty status and no diagnostics.
            List<Error> errors = CodeObjectUtilities.FetchErrors(conn, provider, objName, objectType, objSchema, false);
            List<Diagnostic> diagnostics = new List<Diagnostic>();

            string lineFormat = LocalizedResources.ErrorLine;
            string columnFormat = LocalizedResources.ErrorColumn;
            StringBuilder b = new StringBuilder(1024);
            int errorCount = 0;
            int warnCount = 0;
            if (errors != null)
            {
                foreach (Error rec in errors)
                {
                    if (rec.ErrorType == ErrorType.Warning)
                        warnCount++;
                    else if (rec.ErrorType == ErrorType.Error)
                        errorCount++;

                    if (rec.LineNumber != 0)
                    {
                        b.Append("\n");
                        b.Append(string.Format(lineFormat, rec.LineNumber));
                    }
                    if (rec.ColumnNumber != 0)
                    {
                        b.Append(", ");
                        b.Append(string.Format(columnFormat, rec.ColumnNumber));
                    }
                    b.Append("\n");
                    b.Append(rec.Message + "\n");
                    Diagnostic dbDiagnostic = ConvertErrorToDiagnostic(rec);
                    if (dbDiagnostic != null) {
                        diagnostics.Add(dbDiagnostic);
                    }
                }
            }

            StringBuilder status = new StringBuilder();
            // The header depends on the counts. With 0 errors and 2 warnings the success message
            // is formatted with (0, 2). Any error selects the failed message. With no errors and
            // no warnings the header is empty.
            if (warnCount > 0 && errorCount == 0)
            {
                status.Append(string.Format(LocalizedResources.SaveToDBSuccessMsg, errorCount, warnCount));
            }
            else if (errorCount > 0 || warnCount > 0)
            {
                status.Append(string.Format(LocalizedResources.SaveToDBFailedMsg, errorCount, warnCount));
            }

            if (b.Length > 0)
            {
                // The per-error detail text follows the header, or stands alone when there is no
                // header.
                status.AppendLine(b.ToString());
            }

            return new Tuple<string, List<Diagnostic>>(status.ToString(), diagnostics);
        }

        /// <summary>
        /// Converts the error that is fetched from the database into Diagnostic object
        /// </summary>
        /// <param name="errorObj">Error fetched from the database</param>
        private static Diagnostic ConvertErrorToDiagnostic(Error errorObj)
        {
            // Returns null only when errorObj is null. Each conversion step that can fail is
            // caught on its own, so a partly filled Diagnostic is still returned.
            Diagnostic result = null;
            if (errorObj != null)
            {
                result = new Diagnostic();

                // Set Error Code with Error Message number
                try {
                    // decimal.ToInt32 throws on values outside the int range. Code then keeps its
                    // default value, and the conversion continues.
                    result.Code = decimal.ToInt32(errorObj.MessageNumber);
                }
                catch (Exception ex) {
                    Logger.Log(ex);
                    // Continue if error occurred
                }

                // Set Error Message
                result.Message = errorObj.Message;

                // Set Text Range of Error
                try {
                    TextPositionStartAtZero tp = new TextPositionStartAtZero(decimal.ToInt32(errorObj.LineNumber) - 1,
                                                                             decimal.ToInt32(errorObj.ColumnNumber) - 1);
                    result.Range = new TextRangeStartAtZero(tp, tp);
                }
                catch (Exception ex) {
                    Logger.Log(ex);
                    // Continue if error occurred
                }

                result.RelatedInformation = null;

                // Set Source of Diagnostic
                result.Source = "Oracle-SQL and PLSQL";

                // Set severity of the error
                switch(errorObj.ErrorType) {
                    // Only Error and Warning map directly. Every other error type is reported as
                    // Information.
                    case ErrorType.Error:
                        result.Severity = DiagnosticSeverity.Error;
                        break;
                    case ErrorType.Warning:
                        result.Severity = DiagnosticSeverity.Warning;
                        break;
                    default:
                        result.Severity = DiagnosticSeverity.Information;
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Add quotes to the given string if not already quoted
        /// </summary>
        /// <param name="stringToQuote">string to add double quote</param>
        /// <returns>quoted string</returns>
        internal static string AddQuotesIfNotQuoted(string stringToQuote)
        {
            // Null, empty and whitespace-only input is returned unchanged.
            if (string.IsNullOrWhiteSpace(stringToQuote))
            {
                return stringToQuote;
            }

            // The length check means a string counts as quoted only with at least one character
            // inside the quotes. "\"A\"" is returned as is, while "abc" becomes "\"abc\"" and the
            // two-character "\"\"" gets wrapped again.
            if (stringToQuote.Length > 2 && (stringToQuote.StartsWith("\"") && stringToQuote.EndsWith("\"")))
            {
                return stringToQuote;
            }
            return "\"" + stringToQuote + "\"";
        }

        /// <summary>
        /// Replaces every '[' with "%5B", and DecodeColumn reverses this. A null name throws on
        /// Contains.
        /// </summary>
        public static string EncodeColumn(string columName)
        {
            char leftBrace = '[';
            if (columName.Contains(leftBrace))
            {
                return columName.Replace("[", "%5B");
            }

            return columName;
        }

        public static string DecodeColumn(string columnName)
        {
            if (columnName.Contains("%5B"))
            {
                return columnName.Replace("%5B", "[");
            }

            return columnName;
        }

        /// <summary>
        /// Matches columns to table columns by index, so columns needs at least as many entries as
        /// the table in the same order. The captions get OriginalName, and DecodeColumn is not used
        /// here.
        /// </summary>
        public static void DecodeColumns(DataTable table, List<ColumnInfo> columns)
        {
            for (int i = 0; i < table.Columns.Count; i++)
            {
                table.Columns[i].Caption = columns[i].OriginalName;
            }
        }

        /// <summary>
        /// Reports a lost connection when the provider's exception number is 12570, or when a
        /// non-null connection is not Open. If reading the number fails, the failure is swallowed
        /// and errorCode stays -1, so only the connection state decides the result.
        /// </summary>
        public static bool IsConnectionLost(DbConnection connection, DbProvider dbProvider, Exception ex)
        {
            bool retVal = false;

            int errorCode = -1;
            try
            {
                if (ex != null && ex is DbException)
                {
                    errorCode = dbProvider.GetDbProviderExceptionNumber(ex);
                }
            }
            catch
            {
                //ignore
            }

            if (errorCode == 12570 || (connection != null && connection.State != System.Data.ConnectionState.Open))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// The lock makes the get-or-create and the List.Add one step. List&lt;Task&gt; is not
        /// thread-safe, and two callers could otherwise create separate lists for the same owner.
        /// </summary>
        public static void AddToTasksInProgress(ConcurrentDictionary<String, List<Task>> tasksInProgressDictionary, 
                                                String ownerUri, Task task, object tasksInProgressLockObj)
        {
            lock (tasksInProgressLockObj)
            {
                List<Task> tasksInProgress;
                tasksInProgressDictionary.TryGetValue(ownerUri, out tasksInProgress);
                if (tasksInProgress == null)
                {
                    tasksInProgress = new List<Task>();
                    tasksInProgressDictionary.TryAdd(ownerUri, tasksInProgress);
                }
                tasksInProgress.Add(task);
            }
        }
        /// <summary>
        /// When an owner's list becomes empty, its entry is removed, so the dictionary keeps no
        /// empty lists and the next Add starts a fresh one.
        /// </summary>
        public static void RemoveFromTasksInProgress(ConcurrentDictionary<String, List<Task>> tasksInProgressDictionary, 
                                                     String ownerUri, object tasksInProgressLockObj, Task currentTask)
        {
            lock (tasksInProgressLockObj)
            {
                List<Task> currentTaskList;
                if (tasksInProgressDictionary.TryGetValue(ownerUri, out currentTaskList))
                {
                    if (currentTaskList != null)
                    {
                        // Remove current task
                        currentTaskList.Remove(currentTask);

                        // Remove document from tasksInProgressDictionary if there is no tasks associated with
                        if (currentTaskList.Count == 0) {
                            List<Task> removedTaskList;
                            tasksInProgressDictionary.TryRemove(ownerUri, out removedTaskList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the owner's whole list and hands it to the caller, or returns null when there is
        /// none. Later RemoveFromTasksInProgress calls for those tasks then find no entry and do
        /// nothing.
        /// </summary>
        public static List<Task> GetTasksInProgress(ConcurrentDictionary<String, List<Task>> tasksInProgressDictionary, 
                                                    String ownerUri, object tasksInProgressLockObj)
        {
            List<Task> tasksInProgress = null;
            lock (tasksInProgressLockObj)
            {
                tasksInProgressDictionary.TryRemove(ownerUri, out tasksInProgress);
            }
            return tasksInProgress;
        }

    }
}
