/*
 * Collects the error and usage text that the SQL*Plus command handlers report into one set of
 * static string fields, each filled once when the class is first used. Most fields copy a value
 * from LocalizedResources. The rest join a shared syntax-error heading or a localized reason with
 * a line break and a literal usage line that shows the accepted command syntax. A few fields hold
 * a {0} slot and are meant to go through string.Format, while others contain literal braces and
 * must be printed exactly as they are. Static initializers run from top to bottom, so a field may
 * only build on fields declared above it.
 */
using ZalraNia.Localization;
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// With no access modifier the class is internal to its assembly, and it declares only static
    /// fields, so callers read each message through the class name, for example
    /// OracleSQLPlusErrorMessages.NOT_CONNECTED, without creating an instance.
    /// </summary>
    class OracleSQLPlusErrorMessages
    {
        /// <summary>
        /// This field comes first because later fields concatenate it into their text. If it moved
        /// below one of them, that field would read null here, which C# string concatenation treats
        /// as empty, and the message would lose its heading without any error.
        /// </summary>
        internal static string SYNTAX_ERROR = LocalizedResources.OracleSQLPlusSyntaxError;
        /// <summary>
        /// The value is copied into the field once, during type initialization, so whatever the
        /// resource returns at that moment is the text every later caller sees.
        /// </summary>
        internal static string ACCEPT_COMMAND_ILL_FORMED_ACCEPT_COMMAND = LocalizedResources.OracleSQLPlusIll_Formed_Accept_Command_Starting_As;
        internal static string ACCEPT_COMMAND_INPUT_VALUE_IS_NOT_CORRECT_DATA_TYPE = LocalizedResources.OracleSQLPlusAcceptCommandInputValueIncorrect;
        /// <summary>
        /// The usage part carries its own \r\n, so its two lines always break with CR LF, whatever
        /// OracleSQLPlusConstants.NEW_LINE holds. The full text is the heading, NEW_LINE, "Usage:
        /// ACC[EPT] variable [NUM[BER] | ...]", CR LF, and then the FOR[MAT], DEF[AULT] and PROMPT
        /// options.
        /// </summary>
        internal static string ACCEPT_COMMAND_MUST_SPECIFY_VARIABLE_NAME = SYNTAX_ERROR + OracleSQLPlusConstants.NEW_LINE +
            "Usage: ACC[EPT] variable [NUM[BER] | CHAR | DATE | BINARY_FLOAT | BINARY_DOUBLE]\r\n [FOR[MAT] format] [DEF[AULT] default] [PROMPT text | NOPR[OMPT]]";
        internal static string CLEAR_COMMAND_UNKNOWN_OPTION = LocalizedResources.OracleSQLPlusUnknownClearOption;
        internal static string COMMAND_NOT_IMPLEMENTED = LocalizedResources.OracleSQLPlusCommandNotImplemented;
        internal static string COPY_COMMAND_DATA_TYPE_NOT_SUPPORTED = LocalizedResources.OracleSQLPlusDatatypeCannotBeCopied;
        internal static string COPY_COMMAND_DESTINATION_TABLE_DOESNOT_EXIST = LocalizedResources.OracleSQLPlusDestinationTableNotExists;
        internal static string COPY_COMMAND_FEWER_COLUMN_LIST_NAMES_THAN_COLUMNS_IN_THE_DESTINATION_TABLE = LocalizedResources.OracleSQLPlusFewerColumnListNamesThanColumnsInTheDestinationTable;
        internal static string COPY_COMMAND_MORE_COLUMN_LIST_NAMES_THAN_COLUMNS_IN_THE_DESTINATION_TABLE = LocalizedResources.OracleSQLPlusMoreColumnListNamesThanColumnsInTheDestinationTable;
        internal static string COPY_COMMAND_SELECT_LIST_HAS_FEW_COLUMNS_THAN_DESTINATION_TABLE = LocalizedResources.OracleSQLPlusSelectListHasFewerColumnsThanDestinationTable;
        internal static string COPY_COMMAND_SELECT_LIST_HAS_MORE_COLUMNS_THAN_DESTINATION_TABLE = LocalizedResources.OracleSQLPlusSelectListHasMoreColumnsThanDestinationTable;
        internal static string COPY_COMMAND_SOURCE_AND_DESTINATION_COLUMN_ATTRIBUTES_DONT_MATCH = LocalizedResources.OracleSQLPlusSourceAndDestinationColumnAttributesDontMatch;
        internal static string COPY_COMMAND_SOURCE_AND_DESTINATION_TABLE_AND_COLUMN_NAMES_DONT_MATCH = LocalizedResources.OracleSQLPlusSourceAndDestinationTableAndColumnNamesDontMatch;
        internal static string DEFINE_COMMAND_DEFINE_REQUIRES_EQUAL_SIGN = LocalizedResources.OracleSQLPlusDefineRequiresAnEqualSign;
        internal static string DEFINE_COMMAND_NO_SYMBOLS_CURRENTLY_DEFINED = LocalizedResources.OracleSQLPlusDefineCommandNoSymbolsCurrentlyDefined;
        internal static string DEFINE_COMMAND_SYMBOL_IS_UNDEFINED = LocalizedResources.OracleSQLPlusDefineCommandSymbolIsUndefined;
        internal static string DESCRIBE_OBJECT_NAME_MISSING_OR_INVALID = LocalizedResources.OracleSQLPlusDescribeObjectNameMissingOrInvalid;
        internal static string INSUFFICIENT_PRIVILEGES = LocalizedResources.InsufficientPrivileges;
        internal static string INVALID_FILE_NAME = LocalizedResources.OracleSQLPlusInvalidFileName;
        /// <summary>
        /// LIST_COMMAND_INVALID_LINE_NUMBER, LIST_COMMAND_START_LESS_THAN_END and
        /// LIST_COMMAND_START_OR_END_INVALID each come from a separate resource, which lets callers
        /// report each line-range check with its own wording.
        /// </summary>
        internal static string LIST_COMMAND_INVALID_LINE_NUMBER = LocalizedResources.ListCommandInvalidLineNumber;
        internal static string LIST_COMMAND_START_LESS_THAN_END = LocalizedResources.ListCommandStartLessThanEnd;
        internal static string LIST_COMMAND_START_OR_END_INVALID = LocalizedResources.ListCommandStartOrEndInvalid;
        internal static string NAME_IS_ALREADY_USED_BY_AN_EXISTING_OBJECT = LocalizedResources.OracleSQLPlusNameIsAlreadyUsedByAnExistingObject;
        internal static string NOT_CONNECTED = LocalizedResources.OracleSQLPlusNotConnected;
        /// <summary>
        /// Each of the three password messages below has two lines: the specific reason, then the
        /// shared Pword_Unchanged text. They are joined with Environment.NewLine, which is CR LF on
        /// Windows and LF on other platforms, unlike the usage fields that use
        /// OracleSQLPlusConstants.NEW_LINE.
        /// </summary>
        internal static string PWORD_COMMAND_NEW_PWORDS_DO_NOT_MATCH =
            LocalizedResources.PwordCommandNewPwordsDoNotMatch + System.Environment.NewLine + OracleSQLPlusConstants.Pword_Unchanged;
        internal static string PWORD_COMMAND_NO_OLDPWORD_ENTERED =
            LocalizedResources.PasswordCommandNoOldpasswordEntered + System.Environment.NewLine + OracleSQLPlusConstants.Pword_Unchanged;
        internal static string PWORD_COMMAND_NO_PWORD_ENTERED =
            LocalizedResources.PwordCommandNoPwordEntered + System.Environment.NewLine + OracleSQLPlusConstants.Pword_Unchanged;
        internal static string PWORD_HAS_EXPIRED = LocalizedResources.PwordHasExpired;
        /// <summary>
        /// This is a format string rather than a finished message. string.Format(PWORD_UNCHANGED,
        /// "X") puts "X" in the {0} slot, giving "X", a newline, and then the Pword_Unchanged line.
        /// Printed without formatting, the literal {0} would appear in the output.
        /// </summary>
        internal static string PWORD_UNCHANGED = "{0}" + System.Environment.NewLine + OracleSQLPlusConstants.Pword_Unchanged;
        internal static string PRINT_COMMAND_BIND_VARIABLE_NOT_DECLARED = LocalizedResources.OracleSQLPlusPrintCommandBindVariableNotDeclared;
        internal static string PRINT_COMMAND_NO_BIND_VARIABLES_OUTPUT = LocalizedResources.OracleSQLPlusPrintCommandNoBindVariablesOutput;
        internal static string PRINT_COMMAND_PRINTING_ERROR = LocalizedResources.OracleSQLPlusPrintCommandPrintingError;
        internal static string SCRIPT_FILE_NOT_EXIST = LocalizedResources.OracleSQLPlusScriptFileDoesntExist;
        internal static string SCRIPT_FILE_NOT_FOUND = LocalizedResources.OracleSQLPlusUnableToOpenFile;
        internal static string SESSION_INITIALIZATION_EXCEPTION = LocalizedResources.OracleSQLPlusSessionInitializationException;
        internal static string SET_APPINFO_SIZE_ERROR = LocalizedResources.OracleSQLPlusSetAppInfoSizeError;
        internal static string SET_COMMAND_ARGUMENT_MISSING = LocalizedResources.OracleSQLPlusSetCommandArgumentMissing;
        /// <summary>
        /// The usage text contains the unescaped braces of "{\\ | c | ON | OFF}", so this field
        /// must be shown as it is. Passing it to string.Format as the format string would throw
        /// FormatException. SET_TIMING_INVALID_ARGUMENT and SPOOL_COMMAND_OUT_NOT_SUPPORTED carry
        /// braces in the same way.
        /// </summary>
        internal static string SET_ESCAPE_ESCAPE_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE =
            SYNTAX_ERROR + OracleSQLPlusConstants.NEW_LINE + "Usage: SET ESC[APE] {\\ | c | ON | OFF}";
        /// <summary>
        /// This field is built from exactly the same parts as the one above, so the two are equal
        /// by value. Output alone cannot show which of the two escape checks failed.
        /// </summary>
        internal static string SET_ESCAPE_INPUT_LENGTH =
            SYNTAX_ERROR + OracleSQLPlusConstants.NEW_LINE + "Usage: SET ESC[APE] {\\ | c | ON | OFF}";
        internal static string SET_INSTANCE_CONNECTED_TO_DATABASE = LocalizedResources.SetInstanceConnectedToDatabase;
        internal static string SET_STRING_EXPECTED_BUT_NOT_FOUND = LocalizedResources.OracleSQLPlusSetStringExpectedButNotFound;
        /// <summary>
        /// The usage braces in "{ON | OFF}" make this a plain message, not a format pattern.
        /// </summary>
        internal static string SET_TIMING_INVALID_ARGUMENT = SYNTAX_ERROR + OracleSQLPlusConstants.NEW_LINE + "Usage: SET TIMI[NG] {ON | OFF}";
        internal static string SLASH_COMMAND_NOTHING_IN_SQL_BUFFER_TO_RUN = LocalizedResources.OracleSQLPlusSlashCommandNothingInSqlBufferToRun;
        /// <summary>
        /// This is another format string. The {0} slot takes the caller's text, and the second line
        /// is the text that ToString returns for the SYNTAX_ERROR error code. That call runs once,
        /// when the class initializes.
        /// </summary>
        internal static string SLASH_COMMAND_SYNTAX_ERROR_IN_BUFFERED_COMMAND = "{0}" + System.Environment.NewLine + OracleSQLPlusErrorCode.SYNTAX_ERROR.ToString();
        /// <summary>
        /// The two usage lines are joined by a literal CR LF. The second line explains the file
        /// argument, so "file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]" is what the caller shows
        /// after the syntax-error heading.
        /// </summary>
        internal static string SPOOL_COMMAND_OUT_NOT_SUPPORTED = SYNTAX_ERROR + OracleSQLPlusConstants.NEW_LINE +
            "Usage: SPOOL { <file> | OFF }\r\nwhere <file> is file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";
        internal static string SPOOL_FILE_NAME_ALREADY_EXIST = LocalizedResources.OracleSQLPlusSpoolFileNameAlreadyExist;
        internal static string SQLPROMPT_COMMAND = LocalizedResources.SqlpromptCommand;
        internal static string UNKNOWN_COMMAND_IGNORED = LocalizedResources.OracleSQLPlusUnknownCommand;
        internal static string UNSUPPORTED_COMMAND_IGNORED = LocalizedResources.OracleSQLPlusUnsupportedCommand;
        internal static string NOT_ALLOWED_COMMAND_IGNORED = LocalizedResources.OracleSQLPlusNotAllowedCommand;
        internal static string FAILED_TO_DETECT_UNSUPPORTED_COMMANDS_EXECUTION_ABORTED =
            LocalizedResources.OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAborted;
        internal static string FAILED_TO_DETECT_UNSUPPORTED_COMMANDS_EXECUTION_ABORTED_AT =
            LocalizedResources.OracleSQLPlusFailedToDetectUnsupportedCommandsExecutionAbortedAt;
        internal static string UNSUPPORTED_COMMAND_OPTION = LocalizedResources.OracleSQLPlusUnsupportedCommandOption;
        internal static string VARIABLE_COMAND_BIND_VARIABLE_NOT_DECLARED = LocalizedResources.OracleSQLPlusVariableCommandBindVariableNotDeclared;
        internal static string LIST_COMMAND_NOTHING_IN_SQL_BUFFER_TO_LIST = LocalizedResources.OracleSQLPlusListCommandNoLinesInSQLBuffer;
        internal static string LIST_COMMAND_INVALID_LINE_NUMBER_RANGE = LocalizedResources.ListCommandInvalidLineNumberRange;
        internal static string UNKNOWN_COMMAND_BEGINNING_IGNORED = LocalizedResources.OracleSQLPlusUnknownCommandBeginning;
        internal static string UNSUPPORTED_COMMAND_BEGINNING_IGNORED = LocalizedResources.OracleSQLPlusUnsupportedCommandBeginning;
        internal static string LIST_COMMAND_INVALID_START_LINE_NUMBER = LocalizedResources.ListCommandInvalidStartLineNumber;
        internal static string LIST_COMMAND_INVALID_END_LINE_NUMBER = LocalizedResources.ListCommandInvalidEndLineNumber;
        internal static string COPY_COMMIT_OPTION_NOT_A_VALID_NUMBER = LocalizedResources.OracleSQLPlusCopycommitOptionNotAValidNumber;
        internal static string COMMAND_PROCEDURES_MAY_ONLY_BE_NESTED_TO_A_DEPTH = LocalizedResources.OracleSQLPlusCommandProceduresMayOnlyBeNestedToADepth;
        internal static string NOTHING_TO_APPEND = LocalizedResources.OracleSQLPlusNothingToAppend;
        internal static string STRING_MISSING_TERMINATING_QUOTE = LocalizedResources.OracleSQLPlusString_Missing_Terminating_Quote;
        internal static string STRING_EXPECTED_BUT_NOT_FOUND = LocalizedResources.OracleSQLPlusStringExpectedButNotFound;
        internal static string UNKNOWN_SET_OPTION = LocalizedResources.OracleSQLPlusUnknownSetOption;
        internal static string DEL_COMMAND_NO_LINES_TO_DLEETE = LocalizedResources.OracleSQLPlusDelCommandNoLinesToDelete;
        /// <summary>
        /// The DEL line-range messages match the LIST ones in meaning, but each reads its own Del
        /// resource. Editing a List resource therefore changes only the LIST command's output.
        /// </summary>
        internal static string DEL_COMMAND_INVALID_LINE_NUMBER_RANGE = LocalizedResources.DelCommandInvalidLineNumberRange;
        internal static string DEL_COMMAND_INVALID_START_LINE_NUMBER = LocalizedResources.DelCommandInvalidStartLineNumber;
        internal static string DEL_COMMAND_INVALID_END_LINE_NUMBER = LocalizedResources.DelCommandInvalidEndLineNumber;
        internal static string DEL_COMMAND_START_LESS_THAN_END = LocalizedResources.DelCommandStartLessThanEnd;
        internal static string DEL_COMMAND_START_OR_END_INVALID = LocalizedResources.DelCommandStartOrEndInvalid;
        internal static string SAVE_COMMAND_FILE_ALREADY_EXISTS = LocalizedResources.SaveCommandFileAlreadyExists;
        internal static string SAVE_COMMAND_FILE_NAME_MISSING = LocalizedResources.SaveCommandFileNameMissing;
        internal static string SAVE_COMMAND_NOTHING_TO_SAVE = LocalizedResources.SaveCommandNothingToSave;
        internal static string SAVE_COMMAND_INVALID_FILENAME = LocalizedResources.SaveCommandInvalidFileName;
        internal static string SAVE_COMMAND_CANT_CREATE_SAVE_FILE = LocalizedResources.SaveCommandCantCreateSaveFile;
        internal static string SAVE_COMMAND_CANT_APPEND_TO_FILE = LocalizedResources.SaveCommandCantAppendToFile;
        /// <summary>
        /// STORE_COMMAND_MISSING_SET_KEYWORD, STORE_COMMAND_INVALID_FILENAME and
        /// SET_STORE_ILLEGAL_COMMAND all end with the same STORE SET usage line. Each adds it after
        /// a different localized reason and Environment.NewLine, so the usage line must be edited
        /// in all three places to stay consistent.
        /// </summary>
        internal static string STORE_COMMAND_MISSING_SET_KEYWORD = LocalizedResources.StoreCommandMissingSetKeyword + System.Environment.NewLine +
            "Usage: STORE SET file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";
        internal static string STORE_COMMAND_INVALID_FILENAME = LocalizedResources.StoreCommandInvalidFilename + System.Environment.NewLine +
            "Usage: STORE SET file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";
        internal static string STRING_IS_TOO_LONG_MAXIMUM_SIZE_IS_N_CHARACTER = LocalizedResources.OracleSQLPlusStringIsTooLongMaximumSizeIsNCharacter;
        internal static string CANNOT_CREATE_SPOOL_FILE = LocalizedResources.OracleSQLPlusCannotCreateSpoolFile;
        internal static string SET_COMMAND_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE = LocalizedResources.OracleSQLPlusCommandCharacterCannotBeAlphanumericOrWhitespace;
        internal static string MISSING_TABLE_NAME_FOR_SET_ERRORLOGGING_ON_TABLE = LocalizedResources.OracleSQLPlusMissingTableNameForSetErrorloggingOnTable;
        internal static string INVALID_IDENTIFIER_FOR_SET_ERRORLOGGING_ON_IDENTIFIER = LocalizedResources.OracleSQLPlusInvalidIdentifierForSetErrorloggingOnIdentifier;
        internal static string ENVIRONMENT_VARIABLE_NOT_FOUND = LocalizedResources.OracleSQLPlusEnvironmentVariableNotFound;
        internal static string COMMAND_MUST_BE_SET_ON_OR_OFF = LocalizedResources.OracleSQLPlusCommandMustBeSetOnOrOff;
        internal static string UNKNOWN_SET_OPTION_BEGINNING_IGNORED = LocalizedResources.OracleSQLPlusUnknownSetOptionBeginingIgnored;
        internal static string SET_GENERIC_MISSING_SET_OPTION = LocalizedResources.OracleSQLPlusSetGenericMissingSetOption;
        internal static string SET_STORE_ILLEGAL_COMMAND = LocalizedResources.OracleSQLPlusSetStoreCommandIllegal + System.Environment.NewLine +
            "Usage: STORE SET file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";
        internal static string SET_STORE_FILE_ALREADY_EXISTS = LocalizedResources.OracleSQLPlusSetStoreCommandFileAlreadExists;
        internal static string UNKNOWN_COMMAND_OPTION = LocalizedResources.OracleSQLPlusUnknownCommandOption;
        internal static string SET_UNKNOWN_SET_COMMAND_OPTION = LocalizedResources.OracleSQLPlusSetUnknownSetCommandOption;
        internal static string CHANGE_COMMAND_NOTHING_TO_CHANGE = LocalizedResources.OracleSQLPlusChangeCommandNothingToChange;
        internal static string CHANGE_COMMAND_INVALID_CHANGE_STRING = LocalizedResources.OracleSQLPlusChangeInvalidChangeString;
        /// <summary>
        /// This field reuses the resource behind LIST_COMMAND_NOTHING_IN_SQL_BUFFER_TO_LIST, and
        /// the next one reuses the resource behind LIST_COMMAND_INVALID_LINE_NUMBER. CHANGE and
        /// LIST therefore report these cases in identical words, and editing either resource
        /// changes both commands.
        /// </summary>
        internal static string CHANGE_COMMAND_NO_LINES_IN_SQL_BUFFER = LocalizedResources.OracleSQLPlusListCommandNoLinesInSQLBuffer;
        internal static string CHANGE_COMMAND_INVALID_LINE_NUMBER = LocalizedResources.ListCommandInvalidLineNumber;
        internal static string CHANGE_COMMAND_STRING_NOT_FOUND = LocalizedResources.OracleSQLPlusChangeCommandStringNotFound;
        /// <summary>
        /// This reads the same resource as UNKNOWN_SET_OPTION, so the two fields always hold equal
        /// text even though callers use different names for them.
        /// </summary>
        internal static string SET_DESCRIBE_COMMAND_UNKNOWN_SETOPTION = LocalizedResources.OracleSQLPlusUnknownSetOption;
        internal static string COMMAND_OPTION_NOT_A_VALID_NUMBER = LocalizedResources.OracleSQLPlusOracleSQLPlusCommandOptionNotAValidNumber;
        internal static string SAVE_COMMAND_ILLEGAL_COMMAND = LocalizedResources.OracleSQLPlusSaveCommandIllegalCommand;
        internal static string COMMAND_CANNOT_BE_NEGATIVE_OR_ZERO = LocalizedResources.OracleSQLPlusCommandCannotBeZeroOrNegative;
        internal static string SET_NUMERIC_OPTION_OUT_OF_RANGE = LocalizedResources.OracleSQLPlusSetNumericOptionOutofRange;
        /// <summary>
        /// From here through ComputeONOFAlreadySpecified the fields use mixed-case names. Each is
        /// filled the same way as the rest, from the LocalizedResources member whose name it
        /// shares.
        /// </summary>
        internal static string MissingColumnForBreak = LocalizedResources.MissingColumnForBreak;
        internal static string UnknownBreakOption = LocalizedResources.UnknownBreakOption;
        internal static string BreakSpecStartWithON = LocalizedResources.BreakSpecStartWithON;
        internal static string NoComputeFunctions = LocalizedResources.NoComputeFunctions;
        internal static string ONOFFKeyword = LocalizedResources.ONOFFKeyword;
        internal static string MissingColsForONOFFKeyword = LocalizedResources.MissingColsForONOFFKeyword;
        internal static string UnKnownComputeOption = LocalizedResources.UnKnownComputeOption;
        internal static string MissingONKeyword = LocalizedResources.MissingONKeyword;
        internal static string ComputeONOFAlreadySpecified = LocalizedResources.ComputeONOFAlreadySpecified;
        internal static string COLUMN_VALUE_NOT_VALID = LocalizedResources.OracleSQLPlusColumnValueNotValid;
        internal static string REPORT_TEXT_LENGTH_TOO_LONG = LocalizedResources.OracleSQLPlusReportTextLengthTooLong;
        internal static string NO_TIMING_ELEMENTS_TO_SHOW = LocalizedResources.OracleSQLPlusNoTimingElementsToShow;
        internal static string NO_TIMING_ELEMENTS_TO_STOP = LocalizedResources.OracleSQLPlusNoTimingElementsToStop;
        internal static string OBJECT_IS_INVALID_IT_MAY_NOT_BE_DESCRIBED = LocalizedResources.OracleSQLPlusObjectIsInvalidItMayNotBeDescribed;
        internal static string ILLEGAL_VARIABLE_NAME = LocalizedResources.OracleSQLPlusIllegalVariableName;
        internal static string DEFINE_REQUIRES_A_VALUE_FOLLOWING_EQUAL_SIGN = LocalizedResources.OracleSQLPlusDefineRequiresAValueFollowingEqualSign;
        /// <summary>
        /// The two bind-variable length messages come from separate resources, which lets a caller
        /// choose the wording that fits the check that failed.
        /// </summary>
        internal static string BIND_VARIABLE_LENGTH_TOO_LONG_CHARS = LocalizedResources.OracleSQLPlusMsgBindVariableLengthExceededChars;
        internal static string BIND_VARIABLE_LENGTH_TOO_LONG = LocalizedResources.OracleSQLPlusMsgBindVariableLengthExceeded;
        internal static string INVALID_COMBINATION_OF_ARCHIVE_LOG_OPTIONS = LocalizedResources.OracleSqlPlusinvalidcombinationofARCHIVELOGoptions;
        internal static string ILLEGAL_ARCHIVE_LOG_OPTION = LocalizedResources.OracleSqlPlusillegalARCHIVELOGoption;
        internal static string COPY_COMMAND_PARTSYNTAX_ERROR = LocalizedResources.OracleSqlPlusCopyCommandPartSyntaxError;
        /// <summary>
        /// This is separate from SET_ESCAPE_INPUT_LENGTH, which is the syntax-error heading plus a
        /// usage line. This field is a single localized message with no usage text and no braces.
        /// </summary>
        internal static string SET_ESCAPE_CHAR_INPUT_LENGTH_ERROR = LocalizedResources.OracleSQLPlusESCCharLongString;
        /// <summary>
        /// This differs from PRINT_COMMAND_PRINTING_ERROR because it reads a different resource, so
        /// the two print failures can be worded independently.
        /// </summary>
        internal static string PRINT_COMMAND_ERROR_PRINTING_VARIABLE = LocalizedResources.OracleSqlPlusPrintCommandErrorPrintingVariable;
    }
}
