/*
 * Gathers the text and values the managed SQL*Plus engine prints or starts from: aliases of
 * constants defined in the other part of this partial class, defaults of a few system variables,
 * and the feedback lines, prompts and headers of statements and commands. Most messages are static
 * properties that read LocalizedResources on every access, while the aliases and a few literal
 * format strings are const. Strings with {0}, {1} or {2} are composite formats, so callers fill
 * them with string.Format before printing.
 */
using ZalraNia.Localization;

namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    /// <summary>
    /// The constants the managed SQL*Plus engine (Oracle.VsDevTools.ManagedSqlPlus) reads besides those above:
    /// the feedback lines of statements and commands (from LocalizedResources where it holds them), prompts and defaults.
    /// </summary>
    internal partial class OracleSQLPlusConstants
    {
        // Names and punctuation; those OracleSQLPlusConstants.cs holds under other names are defined from them
        internal const string DOT = ".";
        internal const string ZERO = "0";
        /// <summary>
        /// SINGLEQUOTE and the aliases like it are const members set from constants in the other
        /// part of the partial class, so their values are fixed at compile time and follow any
        /// change made there; two aliases defined from each other would not compile.
        /// </summary>
        internal const char SINGLEQUOTE = SINGLE_QUOTE;
        internal const string INVALID = "INVALID";
        internal const string EMPTYGUID = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// This is a property rather than a const because its text comes from LocalizedResources on
        /// each read, so it can't serve as a case label, an attribute argument or the initializer
        /// of another const.
        /// </summary>
        internal static string ImplicitResultSetName => LocalizedResources.ImplicitResultSet;
        internal const string USERNAME_VARIABLE_NAME = USERNAME;
        internal const string PWORD_VARIABLE_NAME = PWORD;

        // Punctuation and provider type names of the shared helper
        internal const string SEMI_COLON = SEMICOLON;
        /// <summary>
        /// Each pair gives the shared helper its own spelling of the same punctuation, so a change
        /// to the constant in the other part changes both names at once.
        /// </summary>
        internal const string EQUAL_TO = EQUAL;
        internal const string DOUBLE_QOUTE = DOUBLEQUOTE;
        internal const char DOUBLE_QUOTE_CHAR = DOUBLE_QUOTE;
        /// <summary>
        /// Unlike its neighbours this string is a literal rather than an alias, while
        /// SINGLE_QUOTE_CHAR below takes its value from the char constant SINGLE_QUOTE.
        /// </summary>
        internal const string SINGLE_QOUTE = "'";
        internal const char SINGLE_QUOTE_CHAR = SINGLE_QUOTE;
        internal const string SETCMD = SET;
        /// <summary>
        /// Decimal, Double and the other names here resolve to string constants of this class and
        /// not to System types, since lookup finds class members first and only a string constant
        /// can initialize a const string.
        /// </summary>
        internal const string DBTYPE_DECIMAL = Decimal;
        internal const string DBTYPE_DOUBLE = Double;
        internal const string DBTYPE_BINARYDOUBLE = BinaryDouble;
        internal const string DBTYPE_INT16 = Int16;
        internal const string DBTYPE_INT32 = Int32;
        internal const string DBTYPE_INT64 = Int64;
        internal const string DBTYPE_BINARYFLOAT = BinaryFloat;

        // Defaults of system variables
        internal const int SET_LONG_DEFAULT = 80;
        internal const bool SET_CMDSEP_DEFAULT = false;
        internal const bool SET_SQLBLANKLINES_DEFAULT = false;

        // Connection
        internal static string CONNECTED => LocalizedResources.OracleSQLPlusConnected;
        /// <summary>
        /// Like CONNECTED, each connection message is fetched again from LocalizedResources on
        /// every read, and nothing here keeps a copy.
        /// </summary>
        internal static string DISCONNECTED => LocalizedResources.OracleSQLPlusDisconnected;
        internal static string USER_NAME_PROMPT => LocalizedResources.OracleSQLPlusConnectCommandUserNamePrompt;
        internal static string PASSWORD_PROMPT => LocalizedResources.OracleSQLPlusConnectCommandPwordPrompt;
        internal static string CHANGING_PWORD_MESSAGE => LocalizedResources.ChangingPwordMessage;
        /// <summary>
        /// This is a format with one slot, so string.Format(ENTER_OLD_PASSWORD_FOR_USER, "HR")
        /// gives "Old password for HR: ", which ends in a space.
        /// </summary>
        internal const string ENTER_OLD_PASSWORD_FOR_USER = "Old password for {0}: ";
        internal static string NEW_PASSWORD => LocalizedResources.NewPword;
        internal static string RETYPE_NEW_PASSWORD => LocalizedResources.RetypeNewPword;
        internal static string Pword_changed => LocalizedResources.PwordChanged;
        internal static string Pword_Unchanged => LocalizedResources.PwordUnchanged;

        // Feedback of SQL statements
        internal static string STATEMENT_SUCCESSFULLY_EXECUTED => LocalizedResources.StatementSuccessfullyExecuted;
        internal static string ONE_ROW_SELECTED => LocalizedResources.OracleSQLPlusOneRowSelected;
        internal static string NO_OF_ROWS_SELECTED => LocalizedResources.OracleSQLPlusNoOfRowsSelected;
        internal static string NO_ROWS_SELECTED => LocalizedResources.OracleSQLPlusNoRowsSelected;
        /// <summary>
        /// This line and the next are literals, not localized. string.Format with 1 gives "1 row
        /// inserted.", and the plural form with 3 gives "3 rows inserted."; choosing between the
        /// two is left to the caller.
        /// </summary>
        internal const string ONE_ROW_INSERTED = "{0} row inserted.";
        internal const string NO_OF_ROWS_INSERTED = "{0} rows inserted.";
        internal static string ONE_ROW_DELETED => LocalizedResources.OracleSQLPlusOneRowDeleted;
        internal static string NO_OF_ROWS_DELETED => LocalizedResources.OracleSQLPlusDeleteOutputFormat;
        internal static string ONE_ROW_UPDATED => LocalizedResources.OracleSQLPlusOneRowUpdated;
        internal static string NO_OFROWS_UPDATED => LocalizedResources.OracleSQLPlusUpdateOutputFormat;
        internal static string ONE_ROW_MERGED => LocalizedResources.OracleSQLPlusOneRowMerged;
        internal static string NO_OFROWS_MERGED => LocalizedResources.OracleSQLPlusMergeOutputFormat;
        internal static string CREATE_OUTPUT_FORMAT => LocalizedResources.OracleSQLPlusCreateOutputFormat;
        internal static string DROP_OUTPUT_FORMAT => LocalizedResources.OracleSQLPlusDropOutputFormat;
        internal static string ALTER_OUTPUT_FORMAT => LocalizedResources.OracleSQLPlusAlterOutputFormat;
        /// <summary>
        /// {0} fills the words before "with compilation errors", so with "Procedure created" the
        /// line reads "Warning: Procedure created with compilation errors.".
        /// </summary>
        internal const string COMPILATION_ERRORS_OUTPUT_FORMAT = "Warning: {0} with compilation errors.";
        internal static string PURGE_OUTPUT => LocalizedResources.OracleSQLPlusPurgeOutput;
        internal static string ANALYZE_OUTPUT_FORMAT => LocalizedResources.OracleSQLPlusAnalyzeOutputFormat;
        internal static string TRUNCATE_OUTPUT_FORMAT => LocalizedResources.OracleSQLPlusTruncateOutputFormat;
        internal static string ANONYMOUSPL_SQL_OUTPUT => LocalizedResources.OracleSQLPlusAnonymousPLSQLOutput;
        internal static string COMMIT_OUTPUT => LocalizedResources.OracleSQLPlusCommitOutput;
        internal static string ROLLBACK_OUTPUT => LocalizedResources.OracleSQLPlusRollbackOutput;
        internal static string GRANT_OUTPUT => LocalizedResources.OracleSQLPlusGrantOutput;
        internal static string REVOKE_OUTPUT => LocalizedResources.OracleSQLPlusRevokeOutput;
        internal static string SET_ROLE_OUTPUT => LocalizedResources.OracleSQLPlusSetRoleOutput;
        internal static string SET_TRANSACTION => LocalizedResources.SetTransaction;
        internal static string CALL_OUTPUT => LocalizedResources.OracleSQLPlusCallOutput;
        internal static string FLASHBACK_OUTPUT => LocalizedResources.OracleSQLPlusFlashbackOutput;
        internal static string EXPLAIN_OUTPUT => LocalizedResources.OracleSQLPlusExplainOutput;
        internal static string CREATE_LIBRARY_OUTPUT => LocalizedResources.OracleSQLPlusCreateLibraryOutput;
        internal static string CREATE_DATABASE_LINK_OUTPUT => LocalizedResources.OracleSQLPlusCreateDatabaseLinkOutput;
        internal static string ErrorOnLineNo => LocalizedResources.OracleSQLPlusErrorOnLineNumber;

        // SHOW ERRORS
        // SHOW passes the object's type, schema and name in this order
        internal const string SHOW_ERRORS_FOR_OBJECT_NOSCHMEA = "Errors for {0} {1}:";
        /// <summary>
        /// With type, schema and name ("PROCEDURE", "HR", "P1") this yields "Errors for PROCEDURE
        /// HR.P1:", while the form above has only the two slots {0} and {1} and no dot.
        /// </summary>
        internal const string SHOW_ERRORS_FOR_OBJECT = "Errors for {0} {1}.{2}:";
        internal static string NO_ERRORS => LocalizedResources.NoErrors;

        // SHOW of system variables
        internal static string SET_FEEDBACK_ON_MESSAGE => LocalizedResources.SetFeedbackOnMessage;
        internal static string SET_SERVEROUTPUT_ON => LocalizedResources.SetServeroutputOn;
        internal static string SET_WRAP_ON => LocalizedResources.SetWrapOn;
        internal static string SET_WRAP_OFF => LocalizedResources.SetWrapOff;
        internal static string ERRORLOGGING_SHOW_MESSAGE => LocalizedResources.OracleSQLPlusSetErrorLoggingShowMessage;
        internal static string SET_AUTOTRACE_STATISTICS_HEADER => LocalizedResources.OracleSQLPlusStatistics;

        // SPOOL, SAVE, STORE, CLEAR, TIMING
        internal static string SPOOL_COMMAND_NOT_SPOOLING_MESSAGE => LocalizedResources.SpoolCommandNotSpoolingMessage;
        internal static string SPOOL_COMMAND_SPOOLING_MESSAGE => LocalizedResources.SpoolCommandSpoolingMessage;
        internal static string SAVE_COMMAND_FILE_CREATED => LocalizedResources.SaveCommandFileCreated;
        internal static string SAVE_COMMAND_FILE_WROTE => LocalizedResources.SaveCommandFileWrote;
        internal static string SAVE_COMMAND_FILE_APPENDED => LocalizedResources.SaveCommandFileAppended;
        internal static string CLEAROPERATIONPERFORMED => LocalizedResources.OracleSQLPlusClearOperationPerformed;
        internal static string TIMING_COMMAND_MESSAGE => LocalizedResources.OracleSQLPlusTimingElementsInUse;
        internal static string TIMING_FOR => LocalizedResources.OracleSQLPlusTimingFor;
        internal static string ELAPSED => LocalizedResources.OracleSQLPlusElapsed;

        // ARCHIVE LOG LIST
        internal static string DATABASE_LOG_MODE => LocalizedResources.DatabaseLogMode;
        internal static string AUTOMATIC_ARCHIVAL => LocalizedResources.AutomaticArchival;
        internal static string ARCHIVE_DESTINATION => LocalizedResources.ArchiveDestination;
        internal static string OLDEST_ONLINE_LOG_SEQUENCE => LocalizedResources.OldestOnlineLogSequence;
        internal static string NEXT_LOG_SEQUENCE_TO_ARCHIVE => LocalizedResources.NextLogSequenceToArchive;
        internal static string CURRENT_LOG_SEQUENCE => LocalizedResources.CurrentLogSequence;
        internal static string NO_ARCHIVE_MODE => LocalizedResources.NoArchiveMode;
        internal static string ARCHIVE_LOG_MODE => LocalizedResources.ArchiveLogMode;
        internal static string DISABLED => LocalizedResources.OracleSQLPlusDisabled;
    }
}
