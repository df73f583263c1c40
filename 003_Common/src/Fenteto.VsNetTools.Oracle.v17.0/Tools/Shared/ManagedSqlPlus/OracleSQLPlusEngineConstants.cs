namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    /// <summary>
    /// The constants the managed SQL*Plus engine (Oracle.VsDevTools.ManagedSqlPlus) reads besides those above:
    /// the feedback lines of statements and commands, prompts and defaults.
    /// </summary>
    internal partial class OracleSQLPlusConstants
    {
        // Names and punctuation
        internal const string DOT = ".";
        internal const string ZERO = "0";
        internal const char SINGLEQUOTE = '\'';
        internal const string INVALID = "INVALID";
        internal const string EMPTYGUID = "00000000-0000-0000-0000-000000000000";
        internal const string ImplicitResultSetName = "ResultSet #";
        internal const string USERNAME_VARIABLE_NAME = "USERNAME";
        internal const string PWORD_VARIABLE_NAME = "PASSWORD";

        // Punctuation and provider type names of the shared helper
        internal const string SEMI_COLON = ";";
        internal const string EQUAL_TO = "=";
        internal const string DOUBLE_QOUTE = "\"";
        internal const char DOUBLE_QUOTE_CHAR = '"';
        internal const string SINGLE_QOUTE = "'";
        internal const char SINGLE_QUOTE_CHAR = '\'';
        internal const string SETCMD = "SET";
        internal const string DBTYPE_DECIMAL = "DECIMAL";
        internal const string DBTYPE_DOUBLE = "DOUBLE";
        internal const string DBTYPE_BINARYDOUBLE = "BINARYDOUBLE";
        internal const string DBTYPE_INT16 = "INT16";
        internal const string DBTYPE_INT32 = "INT32";
        internal const string DBTYPE_INT64 = "INT64";
        internal const string DBTYPE_BINARYFLOAT = "BINARYFLOAT";

        // Defaults of system variables
        internal const int SET_LONG_DEFAULT = 80;
        internal const bool SET_CMDSEP_DEFAULT = false;
        internal const bool SET_SQLBLANKLINES_DEFAULT = false;

        // Connection
        internal const string CONNECTED = "Connected.";
        internal const string DISCONNECTED = "Disconnected.";
        internal const string USER_NAME_PROMPT = "Enter user-name: ";
        internal const string PASSWORD_PROMPT = "Enter password: ";
        internal const string CHANGING_PWORD_MESSAGE = "Changing password for {0}";
        internal const string ENTER_OLD_PASSWORD_FOR_USER = "Old password for {0}: ";
        internal const string NEW_PASSWORD = "New password: ";
        internal const string RETYPE_NEW_PASSWORD = "Retype new password: ";
        internal const string Pword_changed = "Password changed";
        internal const string Pword_Unchanged = "Password unchanged";

        // Feedback of SQL statements
        internal const string STATEMENT_SUCCESSFULLY_EXECUTED = "Statement processed.";
        internal const string ONE_ROW_SELECTED = "{0} row selected.";
        internal const string NO_OF_ROWS_SELECTED = "{0} rows selected.";
        internal const string NO_ROWS_SELECTED = "no rows selected";
        internal const string ONE_ROW_INSERTED = "{0} row inserted.";
        internal const string NO_OF_ROWS_INSERTED = "{0} rows inserted.";
        internal const string ONE_ROW_DELETED = "{0} row deleted.";
        internal const string NO_OF_ROWS_DELETED = "{0} rows deleted.";
        internal const string ONE_ROW_UPDATED = "{0} row updated.";
        internal const string NO_OFROWS_UPDATED = "{0} rows updated.";
        internal const string ONE_ROW_MERGED = "{0} row merged.";
        internal const string NO_OFROWS_MERGED = "{0} rows merged.";
        internal const string CREATE_OUTPUT_FORMAT = "{0} created.";
        internal const string DROP_OUTPUT_FORMAT = "{0} dropped.";
        internal const string ALTER_OUTPUT_FORMAT = "{0} altered.";
        internal const string COMPILATION_ERRORS_OUTPUT_FORMAT = "Warning: {0} with compilation errors.";
        internal const string PURGE_OUTPUT = "{0} purged.";
        internal const string ANALYZE_OUTPUT_FORMAT = "{0} analyzed.";
        internal const string TRUNCATE_OUTPUT_FORMAT = "{0} truncated.";
        internal const string ANONYMOUSPL_SQL_OUTPUT = "PL/SQL procedure successfully completed.";
        internal const string COMMIT_OUTPUT = "Commit complete.";
        internal const string ROLLBACK_OUTPUT = "Rollback complete.";
        internal const string GRANT_OUTPUT = "Grant succeeded.";
        internal const string REVOKE_OUTPUT = "Revoke succeeded.";
        internal const string SET_ROLE_OUTPUT = "Role set.";
        internal const string SET_TRANSACTION = "Transaction set.";
        internal const string CALL_OUTPUT = "Call completed.";
        internal const string FLASHBACK_OUTPUT = "Flashback complete.";
        internal const string EXPLAIN_OUTPUT = "Explained.";
        internal const string CREATE_LIBRARY_OUTPUT = "Library created.";
        internal const string CREATE_DATABASE_LINK_OUTPUT = "Database link created.";
        internal const string ErrorOnLineNo = "ERROR at line {0}:";

        // SHOW ERRORS
        // SHOW passes the object's type, schema and name in this order
        internal const string SHOW_ERRORS_FOR_OBJECT_NOSCHMEA = "Errors for {0} {1}:";
        internal const string SHOW_ERRORS_FOR_OBJECT = "Errors for {0} {1}.{2}:";
        internal const string NO_ERRORS = "No errors.";

        // SHOW of system variables
        internal const string SET_FEEDBACK_ON_MESSAGE = "{0} ON for {1} or more rows";
        internal const string SET_SERVEROUTPUT_ON = "{2} ON SIZE {0} FORMAT {1}";
        internal const string SET_WRAP_ON = "{0} : lines will be wrapped";
        internal const string SET_WRAP_OFF = "{0} : lines will be truncated";
        internal const string ERRORLOGGING_SHOW_MESSAGE = "errorlogging is {0}";
        internal const string SET_AUTOTRACE_STATISTICS_HEADER = "Statistics\r\n----------------------------------------------------------\r\n";

        // SPOOL, SAVE, STORE, CLEAR, TIMING
        internal const string SPOOL_COMMAND_NOT_SPOOLING_MESSAGE = "not spooling currently";
        internal const string SPOOL_COMMAND_SPOOLING_MESSAGE = "currently spooling to {0}";
        internal const string SAVE_COMMAND_FILE_CREATED = "Created file {0}";
        internal const string SAVE_COMMAND_FILE_WROTE = "Wrote file {0}";
        internal const string SAVE_COMMAND_FILE_APPENDED = "Appended file to {0}";
        internal const string CLEAROPERATIONPERFORMED = "{0} cleared";
        internal const string TIMING_COMMAND_MESSAGE = "{0} timing elements in use";
        internal const string TIMING_FOR = "timing for: {0}";
        internal const string ELAPSED = "Elapsed: {0}";

        // ARCHIVE LOG LIST
        internal const string DATABASE_LOG_MODE = "Database log mode";
        internal const string AUTOMATIC_ARCHIVAL = "Automatic archival";
        internal const string ARCHIVE_DESTINATION = "Archive destination";
        internal const string OLDEST_ONLINE_LOG_SEQUENCE = "Oldest online log sequence";
        internal const string NEXT_LOG_SEQUENCE_TO_ARCHIVE = "Next log sequence to archive";
        internal const string CURRENT_LOG_SEQUENCE = "Current log sequence";
        internal const string NO_ARCHIVE_MODE = "No Archive Mode";
        internal const string ARCHIVE_LOG_MODE = "Archive Mode";
        internal const string DISABLED = "Disabled";
    }
}
