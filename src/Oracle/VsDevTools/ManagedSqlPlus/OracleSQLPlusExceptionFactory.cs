////////////////////////////////////////////////////////////////////////////////
//
// OracleSQLPlusExceptionFactory
//
//  DESCRIPTION
//    Responsible to create an instance of OracleSQLPlusException that holds
//    error details based on the error code.
//
////////////////////////////////////////////////////////////////////////////////
using System.Collections.Generic;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Keeps one message template for each OracleSQLPlusErrorCode it knows and builds
    /// OracleSQLPlusException instances from them. The static constructor fills the table once, and
    /// afterwards GetException only reads it. GetException looks up the template for a code,
    /// optionally fills its placeholders with string.Format, and tags the new exception with the
    /// code. Callers can then branch on ErrorCode instead of parsing message text. The class has no
    /// instance members, so every caller in the process shares the same table.
    /// </summary>
    internal class OracleSQLPlusExceptionFactory
    {
        internal const int ORA_28001 = 28001;

        /// <summary>
        /// Lookup table from error code to message template. It is static and only the static
        /// constructor writes to it, so it holds the same entries for the life of the application
        /// domain. GetException reads it with the indexer, which means a code that was never added
        /// here cannot produce a message through this factory.
        /// </summary>
        static Dictionary<OracleSQLPlusErrorCode, string> exceptionStrings;

        /// <summary>
        /// The runtime runs this static constructor once, before GetException is first used, and
        /// lets only one thread run it. Every entry goes in through Dictionary.Add, which throws
        /// ArgumentException when a key is already present. An exception thrown here surfaces as
        /// TypeInitializationException and leaves the type unusable for the rest of the process, so
        /// each code must appear exactly once in this body. A new enum member also needs its own
        /// Add here, or GetException fails for it.
        /// </summary>
        static OracleSQLPlusExceptionFactory()
        {
            // Created empty and grown by the Add calls below. Lookups hash the enum key, so the
            // order of the Add calls has no effect on which message a code gets.
            exceptionStrings = new Dictionary<OracleSQLPlusErrorCode, string>();
            // Entries in this first block take their text from the OracleSQLPlusErrorMessages
            // member with the same name as the code. Changing the wording there changes what
            // GetException returns for that code without editing this file.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SCRIPT_FILE_NOT_EXIST, OracleSQLPlusErrorMessages.SCRIPT_FILE_NOT_EXIST);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ACCEPT_COMMAND_INPUT_VALUE_IS_NOT_CORRECT_DATA_TYPE, OracleSQLPlusErrorMessages.ACCEPT_COMMAND_INPUT_VALUE_IS_NOT_CORRECT_DATA_TYPE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COMMAND_NOT_IMPLEMENTED, OracleSQLPlusErrorMessages.COMMAND_NOT_IMPLEMENTED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SESSION_INITIALIZATION_EXCEPTION, OracleSQLPlusErrorMessages.SESSION_INITIALIZATION_EXCEPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_IGNORED, OracleSQLPlusErrorMessages.UNKNOWN_COMMAND_IGNORED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_IGNORED, OracleSQLPlusErrorMessages.UNSUPPORTED_COMMAND_IGNORED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEFINE_COMMAND_NO_SYMBOLS_CURRENTLY_DEFINED, OracleSQLPlusErrorMessages.DEFINE_COMMAND_NO_SYMBOLS_CURRENTLY_DEFINED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.NOT_CONNECTED, OracleSQLPlusErrorMessages.NOT_CONNECTED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PRINT_COMMAND_BIND_VARIABLE_NOT_DECLARED, OracleSQLPlusErrorMessages.PRINT_COMMAND_BIND_VARIABLE_NOT_DECLARED);
            // Any placeholders such as {0} come from the OracleSQLPlusErrorMessages text, not from
            // this table. A caller of GetException has to pass at least as many arguments as the
            // highest placeholder index plus one, or string.Format throws FormatException.
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEFINE_COMMAND_SYMBOL_IS_UNDEFINED, OracleSQLPlusErrorMessages.DEFINE_COMMAND_SYMBOL_IS_UNDEFINED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PRINT_COMMAND_NO_BIND_VARIABLES_OUTPUT, OracleSQLPlusErrorMessages.PRINT_COMMAND_NO_BIND_VARIABLES_OUTPUT);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PRINT_COMMAND_PRINTING_ERROR, OracleSQLPlusErrorMessages.PRINT_COMMAND_PRINTING_ERROR);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SLASH_COMMAND_NOTHING_IN_SQL_BUFFER_TO_RUN, OracleSQLPlusErrorMessages.SLASH_COMMAND_NOTHING_IN_SQL_BUFFER_TO_RUN);
            exceptionStrings.Add(OracleSQLPlusErrorCode.INVALID_FILE_NAME, OracleSQLPlusErrorMessages.INVALID_FILE_NAME);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SPOOL_FILE_NAME_ALREADY_EXIST, OracleSQLPlusErrorMessages.SPOOL_FILE_NAME_ALREADY_EXIST);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_COMMAND_ARGUMENT_MISSING, OracleSQLPlusErrorMessages.SET_COMMAND_ARGUMENT_MISSING);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SYNTAX_ERROR, OracleSQLPlusErrorMessages.SYNTAX_ERROR);
            exceptionStrings.Add(OracleSQLPlusErrorCode.VARIABLE_COMAND_BIND_VARIABLE_NOT_DECLARED, OracleSQLPlusErrorMessages.VARIABLE_COMAND_BIND_VARIABLE_NOT_DECLARED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_STRING_EXPECTED_BUT_NOT_FOUND, OracleSQLPlusErrorMessages.SET_STRING_EXPECTED_BUT_NOT_FOUND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_APPINFO_SIZE_ERROR, OracleSQLPlusErrorMessages.SET_APPINFO_SIZE_ERROR);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CLEAR_COMMAND_UNKNOWN_OPTION, OracleSQLPlusErrorMessages.CLEAR_COMMAND_UNKNOWN_OPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ACCEPT_COMMAND_ILL_FORMED_ACCEPT_COMMAND, OracleSQLPlusErrorMessages.ACCEPT_COMMAND_ILL_FORMED_ACCEPT_COMMAND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ACCEPT_COMMAND_MUST_SPECIFY_VARIABLE_NAME, OracleSQLPlusErrorMessages.ACCEPT_COMMAND_MUST_SPECIFY_VARIABLE_NAME);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEFINE_COMMAND_DEFINE_REQUIRES_EQUAL_SIGN, OracleSQLPlusErrorMessages.DEFINE_COMMAND_DEFINE_REQUIRES_EQUAL_SIGN);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SPOOL_COMMAND_OUT_NOT_SUPPORTED, OracleSQLPlusErrorMessages.SPOOL_COMMAND_OUT_NOT_SUPPORTED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DESCRIBE_OBJECT_NAME_MISSING_OR_INVALID, OracleSQLPlusErrorMessages.DESCRIBE_OBJECT_NAME_MISSING_OR_INVALID);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ESCAPE_ESCAPE_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE, OracleSQLPlusErrorMessages.SET_ESCAPE_ESCAPE_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ESCAPE_INPUT_LENGTH, OracleSQLPlusErrorMessages.SET_ESCAPE_INPUT_LENGTH);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_TIMING_INVALID_ARGUMENT, OracleSQLPlusErrorMessages.SET_TIMING_INVALID_ARGUMENT);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SCRIPT_FILE_NOT_FOUND, OracleSQLPlusErrorMessages.SCRIPT_FILE_NOT_FOUND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_START_LESS_THAN_END, OracleSQLPlusErrorMessages.LIST_COMMAND_START_LESS_THAN_END);
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_START_OR_END_INVALID, OracleSQLPlusErrorMessages.LIST_COMMAND_START_OR_END_INVALID);
            // The PWORD_COMMAND_* codes each get their own message, so the caller can report a
            // mismatch, a missing new password or a missing old password separately.
            exceptionStrings.Add(OracleSQLPlusErrorCode.PWORD_COMMAND_NEW_PWORDS_DO_NOT_MATCH, OracleSQLPlusErrorMessages.PWORD_COMMAND_NEW_PWORDS_DO_NOT_MATCH);
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER, OracleSQLPlusErrorMessages.LIST_COMMAND_INVALID_LINE_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SQLPROMPT_COMMAND, OracleSQLPlusErrorMessages.SQLPROMPT_COMMAND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_INSTANCE_CONNECTED_TO_DATABASE, OracleSQLPlusErrorMessages.SET_INSTANCE_CONNECTED_TO_DATABASE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PWORD_COMMAND_NO_PWORD_ENTERED, OracleSQLPlusErrorMessages.PWORD_COMMAND_NO_PWORD_ENTERED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PWORD_COMMAND_NO_OLDPWORD_ENTERED, OracleSQLPlusErrorMessages.PWORD_COMMAND_NO_OLDPWORD_ENTERED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PWORD_HAS_EXPIRED, OracleSQLPlusErrorMessages.PWORD_HAS_EXPIRED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.INSUFFICIENT_PRIVILEGES, OracleSQLPlusErrorMessages.INSUFFICIENT_PRIVILEGES);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_DATA_TYPE_NOT_SUPPORTED, OracleSQLPlusErrorMessages.COPY_COMMAND_DATA_TYPE_NOT_SUPPORTED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.NAME_IS_ALREADY_USED_BY_AN_EXISTING_OBJECT, OracleSQLPlusErrorMessages.NAME_IS_ALREADY_USED_BY_AN_EXISTING_OBJECT);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_DESTINATION_TABLE_DOESNOT_EXIST, OracleSQLPlusErrorMessages.COPY_COMMAND_DESTINATION_TABLE_DOESNOT_EXIST);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_SELECT_LIST_HAS_MORE_COLUMNS_THAN_DESTINATION_TABLE, OracleSQLPlusErrorMessages.COPY_COMMAND_SELECT_LIST_HAS_MORE_COLUMNS_THAN_DESTINATION_TABLE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_SELECT_LIST_HAS_FEW_COLUMNS_THAN_DESTINATION_TABLE, OracleSQLPlusErrorMessages.COPY_COMMAND_SELECT_LIST_HAS_FEW_COLUMNS_THAN_DESTINATION_TABLE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_MORE_COLUMN_LIST_NAMES_THAN_COLUMNS_IN_THE_DESTINATION_TABLE, OracleSQLPlusErrorMessages.COPY_COMMAND_MORE_COLUMN_LIST_NAMES_THAN_COLUMNS_IN_THE_DESTINATION_TABLE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SLASH_COMMAND_SYNTAX_ERROR_IN_BUFFERED_COMMAND, OracleSQLPlusErrorMessages.SLASH_COMMAND_SYNTAX_ERROR_IN_BUFFERED_COMMAND);
            // The key and the message member have different names here, PASSWORD_UNCHANGED against
            // PWORD_UNCHANGED, so searching the code for one name will not find the other.
            exceptionStrings.Add(OracleSQLPlusErrorCode.PASSWORD_UNCHANGED, OracleSQLPlusErrorMessages.PWORD_UNCHANGED);


            // From here on, most entries pass a literal usage line to
            // OracleSQLPlusCommandUsage.AddSyntaxErrorMessage and store whatever string it
            // returns. The text the user finally sees is therefore decided by that method together
            // with the literal. Each \r\n inside a literal puts a CRLF line break into the
            // message, and + joins the next line of the usage at compile time.
            exceptionStrings.Add(OracleSQLPlusErrorCode.ACCEPT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: ACC[EPT] variable [NUM[BER] | CHAR | DATE | BINARY_FLOAT | BINARY_DOUBLE]\r\n" +
                                                    " [FOR[MAT] format] [DEF[AULT] default] [PROMPT text | NOPR[OMPT]]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.APPEND_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: A[PPEND] text")
                             );
            // Three literals are joined into one message. Each \r\n is a real CRLF, but each \\n
            // in the source stores a backslash followed by the letter n, not a line break.
            exceptionStrings.Add(OracleSQLPlusErrorCode.CONNECT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: CONN[ECT] [{logon|/|proxy} [AS {SYSDBA|SYSOPER}] [edition=value]]\r\n" +
                                                    "\\n where <logon> ::= <username>[/<password>][@<connect_identifier>]\r\n" +
                                                    "  \\n    <proxy> ::= <proxyuser>[<username>][/<password>][@<connect_identifier>]")
                             );
            // The square brackets in these usages mark the optional letters of an abbreviation.
            // For example, DEF[INE] stands for DEF or DEFINE, and A[PPEND] for A or APPEND.
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEFINE_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage:DEF[INE] [variable] | [variable = text]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.DESCRIBE_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: DESCRIBE [schema.]object")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.DOUBLE_AT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: @@ {file_name[.ext]} [arg ...]")
                             );
            // The @, @@ and START entries are three separate codes with the same file_name[.ext]
            // [arg ...] form. The caller picks the code that matches the command it parsed.
            exceptionStrings.Add(OracleSQLPlusErrorCode.AT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: @ {file_name[.ext]} [arg ...]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.START_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: STA[RT] {file_name[.ext]} [arg ...]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.EXECUTE_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: EXEC[UTE] statement")
                             );
            // The PRINT usage shows bind variables written with a leading colon and repeated with
            // "...", matching the bind-variable codes in the first block.
            exceptionStrings.Add(OracleSQLPlusErrorCode.PRINT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: PRINT [:<variable> ...]")
                             );
            // SERVER_OUTPUT_SYNTAX_ERROR and SET_SERVEROUTPUT_SYNTAX_ERROR further down are
            // different codes with differently laid-out usage text. The message a user sees
            // depends only on which code the caller passes.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SERVER_OUTPUT_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SERVEROUTPUT {ON | OFF} [SIZE {n | UNL[IMITED]} ] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED] } ]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_AUTOTRACE_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]")
                             );
            // The short SET usages below follow one pattern: the option name with its optional
            // letters in brackets, then the accepted values in braces separated by |.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_COPYCOMMIT_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET COPYC[OMMIT] {0 | n}")
                            );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_DEFINE_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET DEF[INE] {& | c | ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ECHO_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET ECHO {ON | OFF}")
                             );
            // The source sequence \\ stores a single backslash, so the stored usage reads SET
            // ESC[APE] followed by a brace group whose first value is one backslash.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ESACPE_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET ESC[APE] {\\ | c | ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_FEEDBACK_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET FEED[BACK] {6 | n | ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_LINESIZE_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET LIN[ESIZE] n")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_NULL_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET NULL text")
                             );
            // Three literals are joined with a single CRLF before the | WOR[D_WRAPPED] part, so
            // this usage text spans two lines.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SERVEROUTPUT_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SERVEROUT[PUT] {ON | OFF} " +
                                                   "[SIZE {n | UNL[IMITED]}] [FOR[MAT] {WRA[PPED]\r\n" +
                                                   "| WOR[D_WRAPPED] | TRU[NCATED]}]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_TIMING_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET TIMI[NG] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_WRAP_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET WRA[P] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_XQUERY_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET XQUERY {BASEURI text | CONTEXT text | NODE {BYVALUE | BYREFERENCE | DEFAULT} | ORDERING {UNORDERED | ORDERED | DEFAULT}}")
                             );
            // This usage has no "Usage:" prefix. The CRLFs put the heading, the explanation line
            // and each option on separate lines, and the last literal ends with a CRLF of its own.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SHOW_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("SHO[W] option\r\nwhere option represents one of the following terms or clauses:\r\n" +
                                                   "system_variable\r\nALL\r\nERR[ORS] [ { FUNCTION | PROCEDURE | PACKAGE | PACKAGE BODY | TRIGGER\r\n" +
                                                   "| VIEW | TYPE | TYPE BODY | DIMENSION | JAVA CLASS } [schema.]name]\r\nSPOO[L]\r\nUSER\r\n")
                             );
            // This entry stores a short help text rather than a one-line usage: a title, an
            // underline, a blank line from \r\n\r\n, then four lines of description of what slash
            // runs from the SQL buffer.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SLASH_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage(" / (slash)\r\n ---------\r\n\r\n Executes the most recently executed SQL command or PL/SQL block\r\n" +
                                                   " which is stored in the SQL buffer. Use slash (/) at the command\r\n" +
                                                   " prompt or line number prompt in SQL*Plus command line. The buffer\r\n" +
                                                   " has no command history and does not record SQL*Plus commands.")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SPOOL_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SPOOL { <file> | OFF }\r\nwhere <file> is file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]")
                             );
            // The VARIABLE usage is four lines. The leading spaces on the continuation lines
            // indent the type list under the first line.
            exceptionStrings.Add(OracleSQLPlusErrorCode.VARIABLE_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: VAR[IABLE] [ <variable> [ NUMBER | CHAR | CHAR (n [CHAR|BYTE]) |\r\n" +
                                                    "                    VARCHAR2 (n [CHAR|BYTE]) | NCHAR | NCHAR (n) |\r\n" +
                                                    "                    NVARCHAR2 (n) | CLOB | NCLOB | BLOB | BFILE\r\n" +
                                                    "                    REFCURSOR | BINARY_FLOAT | BINARY_DOUBLE ] ]")
                             );
            // The OSERROR and SQLERROR forms of WHENEVER are both held in this one message under a
            // single code.
            exceptionStrings.Add(OracleSQLPlusErrorCode.WHENEVER_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: WHENEVER OSERROR {EXIT [SUCCESS|FAILURE|n|variable|:BindVariable]\r\n" +
                                                    "                   [COMMIT|ROLLBACK] | CONTINUE [COMMIT|ROLLBACK|NONE]}" +
                                                    "WHENEVER SQLERROR {EXIT [SUCCESS|FAILURE|WARNING|n|variable|:BindVariable] [COMMIT|ROLLBACK]" +
                                                    " | CONTINUE [COMMIT|ROLLBACK|NONE]}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_PAGESIZE_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET PAGES[IZE] {14 | n}")
                             );
            // The LIST usage shows each accepted line-range form: one number, two numbers, * for
            // the current line and LAST, in the combinations listed.
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: L[IST] [n | n m | n  * | n LAST | * | * n | * LAST | LAST]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_NUMWIDTH_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET NUM[WIDTH] {10 | n}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_LONG_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage:  LONG {80|n}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.PROMPT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: PRO[MPT] [text]")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.EXITCOMMIT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET EXITC[OMMIT] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.VERIFY_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET VER[IFY] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_TIME_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET TI[ME] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_LOBOFFSET_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET LOBOF[FSET] {1 | n}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.TERMOUT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET TERM[OUT] {ON | OFF}")
                             );
            // Each \" stores a double quote, so the usage shows a quoted single space as one of
            // the separator choices.
            exceptionStrings.Add(OracleSQLPlusErrorCode.COLSEP_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET COLSEP { \" \" | text}")
                             );
            // "SQL>" here is part of the usage text, naming one of the prompt values the usage
            // lists.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SQLPROMPT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SQLP[ROMPT] {SQL> | text}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_COLHEADING_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET HEA[DING] {ON | OFF}")
                             );
            // This entry's literal states a range, 1 through 5000, instead of a syntax line. The
            // table only stores the text; whatever code raises SET_ARRAYSIZE_COMMAND_SYNTAX_ERROR
            // does the range check itself.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ARRAYSIZE_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: arraysize option out of range (1 through 5000)")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_AUTOP_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET AUTOP[RINT] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_RECSEPCHAR_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET RECSEPCHAR { | c}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_RECSEP_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET RECSEP {WR[APPED] | EA[CH] | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.PWORD_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage:PASSW[ORD] [username]")
                             );
            // The APPINFO usage accepts ON, OFF or free text. SET_APPINFO_SIZE_ERROR in the first
            // block is a separate code.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_APPINFO_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET APPI[NFO]{ON | OFF | text}")
                             );
            // The COPY usage is seven CRLF-separated lines: the syntax line, one line for each
            // angle-bracket term, and a closing line about missing FROM or TO clauses.
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: COPY FROM <db> TO <db> <opt> <table> { (<cols>) } USING <sel>\r\n" +
                                                   "  <db>   : database string, e.g., hr/your_password@d:chicago-mktg\r\n" +
                                                   "  <opt>  : ONE of the keywords: APPEND, CREATE, INSERT or REPLACE\r\n" +
                                                   "  <table>: name of the destination table\r\n" +
                                                   "  <cols> : a comma-separated list of destination column aliases\r\n" +
                                                   "  <sel>  : any valid SQL SELECT statement\r\n" +
                                                   "A missing FROM or TO clause uses the current SQL*Plus connection.")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.AUTOCOMMIT_COMMAND_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET AUTO[COMMIT] {OFF | ON | IMM[EDIATE] | n}")
                             );
            // ARCHIVE LOG LIST has a usage entry here. The other archive-log codes near the end of
            // this constructor take their text from OracleSQLPlusErrorMessages.
            exceptionStrings.Add(OracleSQLPlusErrorCode.ARCHIVE_LOG_LIST_SYNTAX_ERROR,
                             OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: ARCHIVE LOG LIST")
                             );
            // From here, entries switch between OracleSQLPlusErrorMessages constants,
            // AddSyntaxErrorMessage usage text and plain literals. Lookup does not depend on
            // insertion order, so new entries can go anywhere in this body as long as each key is
            // added once.
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_FEWER_COLUMN_LIST_NAMES_THAN_COLUMNS_IN_THE_DESTINATION_TABLE,
                       OracleSQLPlusErrorMessages.COPY_COMMAND_FEWER_COLUMN_LIST_NAMES_THAN_COLUMNS_IN_THE_DESTINATION_TABLE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_SOURCE_AND_DESTINATION_TABLE_AND_COLUMN_NAMES_DONT_MATCH,
                       OracleSQLPlusErrorMessages.COPY_COMMAND_SOURCE_AND_DESTINATION_TABLE_AND_COLUMN_NAMES_DONT_MATCH);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_SOURCE_AND_DESTINATION_COLUMN_ATTRIBUTES_DONT_MATCH,
                       OracleSQLPlusErrorMessages.COPY_COMMAND_SOURCE_AND_DESTINATION_COLUMN_ATTRIBUTES_DONT_MATCH);
            // This literal has no "Usage:" prefix, unlike most neighbours. It still goes through
            // AddSyntaxErrorMessage like them.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_COPYTYPECHECK_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("SET COPYTYPECHECK {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SQLCASE_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ESCCHAR_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET ESCCHAR [OFF | @ | ? | % ]")
                             );
            // The key is SET_ESCCHAR_Input_Length_ERROR while the message member is
            // SET_ESCAPE_CHAR_INPUT_LENGTH_ERROR, so the two names differ.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ESCCHAR_Input_Length_ERROR,
                       OracleSQLPlusErrorMessages.SET_ESCAPE_CHAR_INPUT_LENGTH_ERROR);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SQLBLANKLINES_COMMAND_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SQLBL[ANKLINES] {ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SQLTERMINATOR_COMMAND_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SQLT[ERMINATOR] {; | c | ON | OFF}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_BLOCKTERMINATOR_COMMAND_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET BLO[CKTERMINATOR] {. | c | ON | OFF}")
                             );
            // The LIST buffer checks have separate codes for an empty buffer, a bad range, a bad
            // start and a bad end. That lets the caller report which bound of the requested range
            // was rejected.
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_NOTHING_IN_SQL_BUFFER_TO_LIST,
                       OracleSQLPlusErrorMessages.LIST_COMMAND_NOTHING_IN_SQL_BUFFER_TO_LIST);
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_LINE_NUMBER_RANGE,
                       OracleSQLPlusErrorMessages.LIST_COMMAND_INVALID_LINE_NUMBER_RANGE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_BEGINNING_IGNORED,
                       OracleSQLPlusErrorMessages.UNKNOWN_COMMAND_BEGINNING_IGNORED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_BEGINNING_IGNORED,
                       OracleSQLPlusErrorMessages.UNSUPPORTED_COMMAND_BEGINNING_IGNORED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_START_LINE_NUMBER,
                       OracleSQLPlusErrorMessages.LIST_COMMAND_INVALID_START_LINE_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.LIST_COMMAND_INVALID_END_LINE_NUMBER,
                       OracleSQLPlusErrorMessages.LIST_COMMAND_INVALID_END_LINE_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMIT_OPTION_NOT_A_VALID_NUMBER,
                       OracleSQLPlusErrorMessages.COPY_COMMIT_OPTION_NOT_A_VALID_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COMMAND_PROCEDURES_MAY_ONLY_BE_NESTED_TO_A_DEPTH,
                       OracleSQLPlusErrorMessages.COMMAND_PROCEDURES_MAY_ONLY_BE_NESTED_TO_A_DEPTH);
            exceptionStrings.Add(OracleSQLPlusErrorCode.NOTHING_TO_APPEND,
                       OracleSQLPlusErrorMessages.NOTHING_TO_APPEND);
            // A plain literal stored without AddSyntaxErrorMessage, so GetException starts from
            // exactly this text. SET FLAGGER, SET COLINVISIBLE, SET XMLOPTIMIZATIONCHECK, SET
            // DESCRIBE, SHOW ERRORS, SET SQLPLUSCOMPATIBILITY and SET INSTANCE below are stored
            // the same way.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SHOWMODE_SYNTAX_ERROR,
                               "Usage: SET SHOW[MODE] {ON | OFF}");
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_FLAGGER_SYNTAX_ERROR,
                               "Usage: SET FLAGGER { OFF | ENTRY | INTERMEDIATE | FULL }");
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SUFFIX_SYNTAX_ERROR,
                              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("SET SUF[FIX] {SQL | text}")
                             );
            exceptionStrings.Add(OracleSQLPlusErrorCode.STRING_MISSING_TERMINATING_QUOTE,
                       OracleSQLPlusErrorMessages.STRING_MISSING_TERMINATING_QUOTE);
            // The DEL codes parallel the LIST codes above: nothing to delete, invalid range,
            // invalid start, invalid end, start against end, and start or end invalid. Each is
            // keyed separately so both commands can raise their own code.
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_NO_LINES_TO_DLEETE,
                       OracleSQLPlusErrorMessages.DEL_COMMAND_NO_LINES_TO_DLEETE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_LINE_NUMBER_RANGE,
                       OracleSQLPlusErrorMessages.DEL_COMMAND_INVALID_LINE_NUMBER_RANGE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_START_LINE_NUMBER,
                       OracleSQLPlusErrorMessages.DEL_COMMAND_INVALID_START_LINE_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_INVALID_END_LINE_NUMBER,
                       OracleSQLPlusErrorMessages.DEL_COMMAND_INVALID_END_LINE_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_START_LESS_THAN_END,
                       OracleSQLPlusErrorMessages.DEL_COMMAND_START_LESS_THAN_END);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_START_OR_END_INVALID,
                       OracleSQLPlusErrorMessages.DEL_COMMAND_START_OR_END_INVALID);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEL_COMMAND_SYNTAX_ERROR,
                OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: L[IST] [n | n m | n  * | n LAST | * | * n | * LAST | LAST]"));
            // The SAVE codes cover an existing file, a missing name, an empty buffer, an invalid
            // name, bad syntax, and failure to create or append. Each maps to its own message.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_FILE_ALREADY_EXISTS,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_FILE_ALREADY_EXISTS);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_FILE_NAME_MISSING,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_FILE_NAME_MISSING);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_NOTHING_TO_SAVE,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_NOTHING_TO_SAVE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_INVALID_FILENAME,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_INVALID_FILENAME);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_SYNTAX_ERROR,
              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SAV[E] [FILE] file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]"));
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_CREATE_SAVE_FILE,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_CANT_CREATE_SAVE_FILE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_CANT_APPEND_TO_FILE,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_CANT_APPEND_TO_FILE);
            // STORE SET has its own syntax, missing-SET-keyword and invalid-file-name codes,
            // separate from the SAVE group above.
            exceptionStrings.Add(OracleSQLPlusErrorCode.STORE_COMMAND_SYNTAX_ERROR,
              OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: STORE SET file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]"));
            exceptionStrings.Add(OracleSQLPlusErrorCode.STORE_COMMAND_MISSING_SET_KEYWORD,
                       OracleSQLPlusErrorMessages.STORE_COMMAND_MISSING_SET_KEYWORD);
            exceptionStrings.Add(OracleSQLPlusErrorCode.STORE_COMMAND_INVALID_FILENAME,
                       OracleSQLPlusErrorMessages.STORE_COMMAND_INVALID_FILENAME);
            exceptionStrings.Add(OracleSQLPlusErrorCode.STRING_EXPECTED_BUT_NOT_FOUND,
                       OracleSQLPlusErrorMessages.STRING_EXPECTED_BUT_NOT_FOUND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION,
                       OracleSQLPlusErrorMessages.UNKNOWN_SET_OPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.STRING_IS_TOO_LONG_MAXIMUM_SIZE_IS_N_CHARACTER,
                       OracleSQLPlusErrorMessages.STRING_IS_TOO_LONG_MAXIMUM_SIZE_IS_N_CHARACTER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CANNOT_CREATE_SPOOL_FILE,
                       OracleSQLPlusErrorMessages.CANNOT_CREATE_SPOOL_FILE);
            // The CONCAT usage lists a period, a character, ON or OFF, following the same form as
            // SQLTERMINATOR and BLOCKTERMINATOR.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_CONCAT_SYNTAX_ERROR,
                                  OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET CON[CAT] {. | c | ON | OFF}"));
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_COMMAND_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE,
                       OracleSQLPlusErrorMessages.SET_COMMAND_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE);
            // The ERRORLOGGING usage is one line. The two codes that follow report a missing table
            // name and an invalid identifier for that command.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_ERRORLOGGING_SYNTAX_ERROR,
                                  OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET ERRORL[OGGING] {ON | OFF} [TABLE [schema.]tablename] [TRUNCATE] [IDENTIFIER identifier]"));
            exceptionStrings.Add(OracleSQLPlusErrorCode.MISSING_TABLE_NAME_FOR_SET_ERRORLOGGING_ON_TABLE,
                       OracleSQLPlusErrorMessages.MISSING_TABLE_NAME_FOR_SET_ERRORLOGGING_ON_TABLE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.INVALID_IDENTIFIER_FOR_SET_ERRORLOGGING_ON_IDENTIFIER,
                       OracleSQLPlusErrorMessages.INVALID_IDENTIFIER_FOR_SET_ERRORLOGGING_ON_IDENTIFIER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_COLINVISIBLE_SYNTAX_ERROR,
                               "Usage: SET COLINVI[SIBLE] {ON | OFF}");
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_XMLOPTIMIZATIONCHECK_SYNTAX_ERROR,
                               "Usage: SET XMLOPT[IMIZATIONCHECK] {ON | OFF}");
            exceptionStrings.Add(OracleSQLPlusErrorCode.ENVIRONMENT_VARIABLE_NOT_FOUND,
                       OracleSQLPlusErrorMessages.ENVIRONMENT_VARIABLE_NOT_FOUND);
            // COMMAND_MUST_BE_SET_ON_OR_OFF is a shared code rather than one per option, so its
            // text comes only from OracleSQLPlusErrorMessages.
            exceptionStrings.Add(OracleSQLPlusErrorCode.COMMAND_MUST_BE_SET_ON_OR_OFF,
                       OracleSQLPlusErrorMessages.COMMAND_MUST_BE_SET_ON_OR_OFF);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNKNOWN_SET_OPTION_BEGINNING_IGNORED,
                       OracleSQLPlusErrorMessages.UNKNOWN_SET_OPTION_BEGINNING_IGNORED);
            // The usage is stored verbatim with single braces. The SET_DESCRIBE_MISSING_SET_OPTION
            // entry further down carries the same usage after the generic missing-option message.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_DESCRIBE_COMMAND_SYNTAX_ERROR,
                               "Usage: SET DESCRIBE [DEPTH {1|n|ALL}] [LINENUM {ON|OFF}] [INDENT {ON|OFF}]");
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_GENERIC_MISSING_SET_OPTION,
                       OracleSQLPlusErrorMessages.SET_GENERIC_MISSING_SET_OPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_STORE_ILLEGAL_COMMAND,
                       OracleSQLPlusErrorMessages.SET_STORE_ILLEGAL_COMMAND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_STORE_FILE_ALREADY_EXISTS,
                       OracleSQLPlusErrorMessages.SET_STORE_FILE_ALREADY_EXISTS);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNKNOWN_COMMAND_OPTION,
                       OracleSQLPlusErrorMessages.UNKNOWN_COMMAND_OPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_UNKNOWN_SET_COMMAND_OPTION,
                       OracleSQLPlusErrorMessages.SET_UNKNOWN_SET_COMMAND_OPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CHANGE_COMMAND_NOTHING_TO_CHANGE,
                       OracleSQLPlusErrorMessages.CHANGE_COMMAND_NOTHING_TO_CHANGE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CHANGE_COMMAND_INVALID_CHANGE_STRING,
                       OracleSQLPlusErrorMessages.CHANGE_COMMAND_INVALID_CHANGE_STRING);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CHANGE_COMMAND_NO_LINES_IN_SQL_BUFFER,
                       OracleSQLPlusErrorMessages.CHANGE_COMMAND_NO_LINES_IN_SQL_BUFFER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CHANGE_COMMAND_INVALID_LINE_NUMBER,
                       OracleSQLPlusErrorMessages.CHANGE_COMMAND_INVALID_LINE_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.CHANGE_COMMAND_STRING_NOT_FOUND,
                       OracleSQLPlusErrorMessages.CHANGE_COMMAND_STRING_NOT_FOUND);
            // The MARKUP usage is two lines. The second starts with a space so it lines up as a
            // continuation of the first.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_MARKUP_COMMAND_SYNTAX_ERROR,
                               OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET MARKUP HTML [ON|OFF] [HEAD text] [BODY text]\r\n" +
                                                         " [TABLE text] [ENTMAP {ON|OFF}] [SPOOL {ON|OFF}] [PRE[FORMAT] {ON|OFF}]")
                               );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SQL_CONTINUE_COMMAND_USAGE,
                               OracleSQLPlusCommandUsage.AddSyntaxErrorMessage("Usage: SET SQLCO[NTINUE] {> | text}")
                               );
            // The text is built at startup by joining the SET_GENERIC_MISSING_SET_OPTION message,
            // Environment.NewLine (CRLF on Windows, LF elsewhere) and a usage line. The braces are
            // doubled because GetException calls string.Format whenever arguments is non-null,
            // which includes the empty array from a call with no extra arguments. Each {{ and }}
            // then becomes one brace, giving DEPTH {1|n|ALL}. If a caller passes a null array
            // instead, the doubled braces appear as written.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_DESCRIBE_MISSING_SET_OPTION,
                  OracleSQLPlusErrorMessages.SET_GENERIC_MISSING_SET_OPTION + System.Environment.NewLine + "Usage: SET DESCRIBE [DEPTH {{1|n|ALL}}] [LINENUM {{ON|OFF}}] [INDENT {{ON|OFF}}]");
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_DESCRIBE_COMMAND_UNKNOWN_SETOPTION,
                       OracleSQLPlusErrorMessages.SET_DESCRIBE_COMMAND_UNKNOWN_SETOPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COMMAND_OPTION_NOT_A_VALID_NUMBER,
                       OracleSQLPlusErrorMessages.COMMAND_OPTION_NOT_A_VALID_NUMBER);
            exceptionStrings.Add(OracleSQLPlusErrorCode.SAVE_COMMAND_ILLEGAL_COMMAND,
                       OracleSQLPlusErrorMessages.SAVE_COMMAND_ILLEGAL_COMMAND);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COMMAND_CANNOT_BE_NEGATIVE_OR_ZERO,
                       OracleSQLPlusErrorMessages.COMMAND_CANNOT_BE_NEGATIVE_OR_ZERO);
            // A plain four-line literal for SHOW ERRORS. The leading spaces indent the
            // continuation lines of the object-type list.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SHOW_ERROR_USAGE,
                               "Usage: SHOW ERRORS [{ FUNCTION | PROCEDURE | PACKAGE |\r\n" +
                               "   PACKAGE BODY | TRIGGER | VIEW\r\n" +
                               "   | TYPE | TYPE BODY | DIMENSION\r\n" +
                               "   | JAVA SOURCE | JAVA CLASS } [schema.]name]"
                               );
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_NUMERIC_OPTION_OUT_OF_RANGE,
                       OracleSQLPlusErrorMessages.SET_NUMERIC_OPTION_OUT_OF_RANGE);
            // The SQLPLUSCOMPATIBILITY usage describes the expected value as dot-separated
            // version, release and optional update parts.
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_SQLPLUS_COMPATBILITY_USAGE_ERROR,
                               "Usage: SET SQLPLUSCOMPAT[IBILITY] version.release.[update]");
            exceptionStrings.Add(OracleSQLPlusErrorCode.SET_INSTANCE_USAGE_ERROR,
                               "Usage: SET INSTANCE [instance_path | LOCAL]");
            // The BREAK and COMPUTE codes use PascalCase names in both the enum and the message
            // class, unlike the upper-case names elsewhere.
            exceptionStrings.Add(OracleSQLPlusErrorCode.MissingColumnForBreak,
                       OracleSQLPlusErrorMessages.MissingColumnForBreak);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UnknownBreakOption,
                       OracleSQLPlusErrorMessages.UnknownBreakOption);
            exceptionStrings.Add(OracleSQLPlusErrorCode.BreakSpecStartWithON,
                       OracleSQLPlusErrorMessages.BreakSpecStartWithON);
            exceptionStrings.Add(OracleSQLPlusErrorCode.NoComputeFunctions,
                       OracleSQLPlusErrorMessages.NoComputeFunctions);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ONOFFKeyword,
                       OracleSQLPlusErrorMessages.ONOFFKeyword);
            exceptionStrings.Add(OracleSQLPlusErrorCode.UnKnownComputeOption,
                       OracleSQLPlusErrorMessages.UnKnownComputeOption);
            exceptionStrings.Add(OracleSQLPlusErrorCode.MissingONKeyword,
                       OracleSQLPlusErrorMessages.MissingONKeyword);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ComputeONOFAlreadySpecified,
                       OracleSQLPlusErrorMessages.ComputeONOFAlreadySpecified);
            exceptionStrings.Add(OracleSQLPlusErrorCode.MissingColsForONOFFKeyword,
                       OracleSQLPlusErrorMessages.MissingColsForONOFFKeyword);
            // COLUMN_VALUE_NOT_VALID and REPORT_TEXT_LENGTH_TOO_LONG take their text from
            // OracleSQLPlusErrorMessages, like the entries around them.
            exceptionStrings.Add(OracleSQLPlusErrorCode.COLUMN_VALUE_NOT_VALID,
                       OracleSQLPlusErrorMessages.COLUMN_VALUE_NOT_VALID);
            exceptionStrings.Add(OracleSQLPlusErrorCode.REPORT_TEXT_LENGTH_TOO_LONG,
                       OracleSQLPlusErrorMessages.REPORT_TEXT_LENGTH_TOO_LONG);
            // There are separate codes for SHOW and STOP when no timing elements exist, so each
            // command reports its own message.
            exceptionStrings.Add(OracleSQLPlusErrorCode.NO_TIMING_ELEMENTS_TO_SHOW,
                       OracleSQLPlusErrorMessages.NO_TIMING_ELEMENTS_TO_SHOW);
            exceptionStrings.Add(OracleSQLPlusErrorCode.NO_TIMING_ELEMENTS_TO_STOP,
                       OracleSQLPlusErrorMessages.NO_TIMING_ELEMENTS_TO_STOP);
            exceptionStrings.Add(OracleSQLPlusErrorCode.OBJECT_IS_INVALID_IT_MAY_NOT_BE_DESCRIBED,
                       OracleSQLPlusErrorMessages.OBJECT_IS_INVALID_IT_MAY_NOT_BE_DESCRIBED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ILLEGAL_VARIABLE_NAME,
                       OracleSQLPlusErrorMessages.ILLEGAL_VARIABLE_NAME);
            exceptionStrings.Add(OracleSQLPlusErrorCode.DEFINE_REQUIRES_A_VALUE_FOLLOWING_EQUAL_SIGN,
                       OracleSQLPlusErrorMessages.DEFINE_REQUIRES_A_VALUE_FOLLOWING_EQUAL_SIGN);
            // BIND_VARIABLE_LENGTH_TOO_LONG and BIND_VARIABLE_LENGTH_TOO_LONG_CHARS are two keys
            // with two messages. The caller chooses between them.
            exceptionStrings.Add(OracleSQLPlusErrorCode.BIND_VARIABLE_LENGTH_TOO_LONG,
                       OracleSQLPlusErrorMessages.BIND_VARIABLE_LENGTH_TOO_LONG);
            exceptionStrings.Add(OracleSQLPlusErrorCode.BIND_VARIABLE_LENGTH_TOO_LONG_CHARS,
                       OracleSQLPlusErrorMessages.BIND_VARIABLE_LENGTH_TOO_LONG_CHARS);
            exceptionStrings.Add(OracleSQLPlusErrorCode.INVALID_COMBINATION_OF_ARCHIVE_LOG_OPTIONS,
                       OracleSQLPlusErrorMessages.INVALID_COMBINATION_OF_ARCHIVE_LOG_OPTIONS);
            exceptionStrings.Add(OracleSQLPlusErrorCode.ILLEGAL_ARCHIVE_LOG_OPTION,
                       OracleSQLPlusErrorMessages.ILLEGAL_ARCHIVE_LOG_OPTION);
            exceptionStrings.Add(OracleSQLPlusErrorCode.COPY_COMMAND_PARTSYNTAX_ERROR,
                       OracleSQLPlusErrorMessages.COPY_COMMAND_PARTSYNTAX_ERROR);
            exceptionStrings.Add(OracleSQLPlusErrorCode.PRINT_COMMAND_ERROR_PRINTING_VARIABLE,
                       OracleSQLPlusErrorMessages.PRINT_COMMAND_ERROR_PRINTING_VARIABLE);
            exceptionStrings.Add(OracleSQLPlusErrorCode.NOT_ALLOWED_COMMAND_IGNORED,
                       OracleSQLPlusErrorMessages.NOT_ALLOWED_COMMAND_IGNORED);
            // The plain and _AT variants are separate codes, each with its own template from
            // OracleSQLPlusErrorMessages.
            exceptionStrings.Add(OracleSQLPlusErrorCode.FAILED_TO_DETECT_UNSUPPORTED_COMMANDS_EXECUTION_ABORTED,
                       OracleSQLPlusErrorMessages.FAILED_TO_DETECT_UNSUPPORTED_COMMANDS_EXECUTION_ABORTED);
            exceptionStrings.Add(OracleSQLPlusErrorCode.FAILED_TO_DETECT_UNSUPPORTED_COMMANDS_EXECUTION_ABORTED_AT,
                       OracleSQLPlusErrorMessages.FAILED_TO_DETECT_UNSUPPORTED_COMMANDS_EXECUTION_ABORTED_AT);
            // This is the last entry. A code added to OracleSQLPlusErrorCode later needs a
            // matching Add somewhere in this constructor before GetException can use it.
            exceptionStrings.Add(OracleSQLPlusErrorCode.UNSUPPORTED_COMMAND_OPTION,
                       OracleSQLPlusErrorMessages.UNSUPPORTED_COMMAND_OPTION);
        }



        /// <summary>
        /// Builds, but does not throw, an exception for the given code. The caller decides whether
        /// to throw it. Because of params, a call with only a code passes an empty array, not null.
        /// A call with extra values packs them into the array in order, so the first value fills
        /// {0}, the second {1}, and so on.
        /// </summary>
        internal static OracleSQLPlusException GetException(OracleSQLPlusErrorCode code, params object[] arguments)
        {
            // The indexer throws KeyNotFoundException for a code that has no entry in the table.
            // That exception then replaces the OracleSQLPlusException the caller meant to build.
            string msg = exceptionStrings[code];

            // arguments is null only when a caller passes null explicitly, for example
            // GetException(code, null), which binds to the array itself. With any non-null array,
            // including an empty one, the template goes through string.Format. For a template
            // containing {0} and the call GetException(code, "EMP"), the result has EMP in place
            // of {0}. Extra arguments are ignored, a placeholder index with no argument throws
            // FormatException, and {{ or }} become single braces. ErrorCode is set through an
            // object initializer in both branches, so the exception always carries the code it was
            // built from.
            if (arguments != null)
                return new OracleSQLPlusException(string.Format(msg, arguments)) { ErrorCode = code };
            else
                return new OracleSQLPlusException(msg) { ErrorCode = code };
        }
    }
}
