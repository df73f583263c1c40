/*
 * Holds the fixed usage text that SQL*Plus commands show when their arguments cannot be parsed,
 * plus one helper that puts the shared syntax-error message in front of a usage string. Every
 * entry is a compile-time constant string, so callers pick one and pass it to
 * AddSyntaxErrorMessage or print it directly. In the notation, square brackets mark optional
 * parts, including the optional tail of an abbreviated keyword (ACC[EPT] accepts ACC up to
 * ACCEPT), and braces with bars mark a required choice. Multi-line entries use a fixed "\r\n"
 * separator rather than Environment.NewLine.
 */
using System;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// Standard command usage syntax for SQL*Plus.
    /// </summary>
    internal class OracleSQLPlusCommandUsage
    {
        /// <summary>
        /// Spans two lines joined by "\r\n". The second line starts with a space, so the output
        /// shows the option list indented under the first line.
        /// </summary>
        internal const string ACCEPT_COMMAND_USAGE = "Usage: ACC[EPT] variable [NUM[BER] | CHAR | DATE | BINARY_FLOAT | BINARY_DOUBLE]\r\n" +
                    " [FOR[MAT] format] [DEF[AULT] default] [PROMPT text | NOPR[OMPT]]";

        internal const string APPEND_COMMAND_USAGE = "Usage: A[PPEND] text";

        internal const string AUTOCOMMIT_COMMAND_USAGE = "Usage: SET AUTO[COMMIT] {OFF | ON | IMM[EDIATE] | n}";

        internal const string COLSEP_COMMAND_USAGE = "Usage: SET COLSEP { \" \" | text}";

        /// <summary>
        /// Besides the "\r\n" separators, this text contains a backslash followed by n as two
        /// literal characters, because "\\n" in a C# literal is not a line break.
        /// </summary>
        internal const string CONNECT_COMMAND_USAGE = "Usage: CONN[ECT] [{logon|/|proxy} [AS {SYSDBA|SYSOPER}] [edition=value]]\r\n" +
                       "\\n where <logon> ::= <username>[/<password>][@<connect_identifier>]\r\n  \\n    <proxy> ::= <proxyuser>[<username>][/<password>][@<connect_identifier>]";

        /// <summary>
        /// A table of seven lines joined by "\r\n". The placeholder names are padded so that the
        /// colons line up when printed in a fixed-width font.
        /// </summary>
        internal const string COPY_COMMAND_USAGE = "Usage: COPY FROM <db> TO <db> <opt> <table> { (<cols>) } USING <sel>\r\n" +
                      "  <db>   : database string, e.g., hr/your_password@d:chicago-mktg\r\n" +
                      "  <opt>  : ONE of the keywords: APPEND, CREATE, INSERT or REPLACE\r\n" +
                      "  <table>: name of the destination table\r\n" +
                      "  <cols> : a comma-separated list of destination column aliases\r\n" +
                      "  <sel>  : any valid SQL SELECT statement\r\n" +
                      "A missing FROM or TO clause uses the current SQL*Plus connection.";

        internal const string DEFINE_COMMAND_USAGE = "Usage:DEF[INE] [variable] | [variable = text]";

        internal const string DESCRIBE_USAGE = "Usage: DESCRIBE [schema.]object";

        /// <summary>
        /// The @@, @ and START entries differ only in the command word and take the same file and
        /// argument list.
        /// </summary>
        internal const string DOUBLE_AT_COMMAND_USAGE = "Usage: @@ {file_name[.ext]} [arg ...]";

        internal const string AT_COMMAND_USAGE = "Usage: @ {file_name[.ext]} [arg ...]";

        internal const string START_COMMAND_USAGE = "Usage: STA[RT] {file_name[.ext]} [arg ...]";

        internal const string EXECUTE_COMMAND_USAGE_EXECUTE_STATEMENT = "Usage: EXEC[UTE] statement";

        internal const string EXITCOMMIT_COMMAND_USAGE = "Usage: SET EXITC[OMMIT] {ON | OFF}";

        /// <summary>
        /// Lists the line-range forms LIST accepts, where n and m are line numbers and * is the
        /// current line.
        /// </summary>
        internal const string LIST_COMMAND_USAGE = "Usage: L[IST] [n | n m | n  * | n LAST | * | * n | * LAST | LAST]";

        internal const string PWORD_COMMAND_USAGE = "Usage:PASSW[ORD] [username]";

        internal const string PRINT_COMMAND_USAGE = "Usage: PRINT [:<variable> ...]";

        internal const string PROMPT_COMMAND_USAGE = "Usage: PRO[MPT] [text]";

        internal const string SERVER_OUTPUT_USAGE = "Usage: SET SERVEROUTPUT {ON | OFF} [SIZE {n | UNL[IMITED]} ] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED] } ]";

        internal const string SET_APPINFO_COMMAND_USAGE = "Usage: SET APPI[NFO]{ON | OFF | text}";

        /// <summary>
        /// States the allowed range of 1 through 5000 rather than giving command syntax, so callers
        /// can show it when a value falls outside that range.
        /// </summary>
        internal const string SET_ARRAYSIZE_COMMAND_USAGE = "Usage: arraysize option out of range (1 through 5000)";

        internal const string SET_AUTOP_USAGE = "Usage: SET AUTOP[RINT] {ON | OFF}";

        internal const string SET_AUTOTRACE_USAGE = "Usage: SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]";

        internal const string SET_COLHEADING_COMMAND_USAGE = "Usage: SET HEA[DING] {ON | OFF}";

        internal const string SET_COPYCOMMIT_USAGE = "Usage: SET COPYC[OMMIT] {0 | n}";

        /// <summary>
        /// Unlike most entries, this text has no "Usage:" prefix.
        /// </summary>
        internal const string SET_COPYTYPECHECK_COMMAND_USAGE = "SET COPYTYPECHECK {ON | OFF}";

        internal const string SET_DEFINE_USAGE = "Usage: SET DEF[INE] {& | c | ON | OFF}";

        internal const string SET_ECHO_USAGE = "Usage: SET ECHO {ON | OFF}";

        internal const string SET_ESACPE_USAGE = "Usage: SET ESC[APE] {\\ | c | ON | OFF}";

        /// <summary>
        /// The 6 in the choice list is the default setting, the same pattern as 10 for NUMWIDTH, 14
        /// for PAGESIZE and 80 for LONG.
        /// </summary>
        internal const string SET_FEEDBACK_USAGE = "Usage: SET FEED[BACK] {6 | n | ON | OFF}";

        internal const string SET_LINESIZE_USAGE = "Usage: SET LIN[ESIZE] n";

        internal const string SET_LOBOFFSET_USAGE = "Usage: SET LOBOF[FSET] {1 | n}";

        internal const string SET_LONG_USAGE = "Usage:  LONG {80|n}";

        internal const string SET_NULL_COMMAND_USAGE = "Usage: SET NULL text";

        internal const string SET_NUMWIDTH_USAGE = "Usage: SET NUM[WIDTH] {10 | n}";

        internal const string SET_PAGESIZE_USAGE = "Usage: SET PAGES[IZE] {14 | n}";

        internal const string SET_RECSEP_COMMAND_USAGE = "Usage: SET RECSEP {WR[APPED] | EA[CH] | OFF}";

        internal const string SET_RECSEPCHAR_COMMAND_USAGE = "Usage: SET RECSEPCHAR { | c}";

        /// <summary>
        /// Covers the same options as SERVER_OUTPUT_USAGE but uses the SERVEROUT[PUT] abbreviation
        /// and breaks the line with "\r\n" inside the FORMAT choices.
        /// </summary>
        internal const string SET_SERVEROUTPUT_Usage = "Usage: SET SERVEROUT[PUT] {ON | OFF} [SIZE {n | UNL[IMITED]}] " +
                  "[FOR[MAT] {WRA[PPED]\r\n| WOR[D_WRAPPED] | TRU[NCATED]}]";

        internal const string SET_SQLPROMPT_COMMAND_USAGE = "Usage: SET SQLP[ROMPT] {SQL> | text}";

        internal const string SET_TIME_COMMAND_USAGE = "Usage: SET TI[ME] {ON | OFF}";

        internal const string SET_TIMING_USAGE = "Usage: SET TIMI[NG] {ON | OFF}";

        internal const string SET_WRAP_USAGE = "Usage: SET WRA[P] {ON | OFF}";

        internal const string SET_XQUERY_COMMAND_USAGE = "Usage: SET XQUERY {BASEURI text | CONTEXT text | NODE {BYVALUE | BYREFERENCE | DEFAULT} | ORDERING {UNORDERED | ORDERED | DEFAULT}}";

        /// <summary>
        /// Has no "Usage:" prefix and ends with a trailing "\r\n", so printing it with a
        /// line-ending writer leaves one blank line after USER.
        /// </summary>
        internal const string SHOW_COMMAND_USAGE = "SHO[W] option\r\n" +
                   "where option represents one of the following terms or clauses:\r\n" +
                   "system_variable\r\n" +
                   "ALL\r\n" +
                   "ERR[ORS] [ { FUNCTION | PROCEDURE | PACKAGE | PACKAGE BODY | TRIGGER\r\n" +
                   "| VIEW | TYPE | TYPE BODY | DIMENSION | JAVA CLASS } [schema.]name]\r\n" +
                   "SPOO[L]\r\n" +
                   "USER\r\n";

        /// <summary>
        /// A short help text rather than a syntax line, with a title, an underline and an empty
        /// line between them and the description.
        /// </summary>
        internal const string SLASH_COMMAND_USAGE = " / (slash)\r\n" +
                           " ---------\r\n" +
                           "\r\n" +
                           " Executes the most recently executed SQL command or PL/SQL block\r\n" +
                           " which is stored in the SQL buffer. Use slash (/) at the command\r\n" +
                           " prompt or line number prompt in SQL*Plus command line. The buffer\r\n" +
                           " has no command history and does not record SQL*Plus commands.";

        internal const string SPOOL_COMMAND_USAGE = "Usage: SPOOL { <file> | OFF }\r\n" +
                                                             "where <file> is file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";

        internal const string TERMOUT_COMMAND_USAGE = "Usage: SET TERM[OUT] {ON | OFF}";

        /// <summary>
        /// The continuation lines are padded with spaces so the type choices line up under the
        /// first bracket after the variable placeholder.
        /// </summary>
        internal const string VARIABLE_COMMAND_USAGE = "Usage: VAR[IABLE] [ <variable> [ NUMBER | CHAR | CHAR (n [CHAR|BYTE]) |\r\n" +
                    "                    VARCHAR2 (n [CHAR|BYTE]) | NCHAR | NCHAR (n) |\r\n" +
                    "                    NVARCHAR2 (n) | CLOB | NCLOB | BLOB | BFILE\r\n" +
                    "                    REFCURSOR | BINARY_FLOAT | BINARY_DOUBLE ] ]";

        internal const string VERIFY_COMMAND_USAGE = "Usage: SET VER[IFY] {ON | OFF}";

        internal const string WHENEVER_COMMAND_USAGE = "Usage: WHENEVER OSERROR {EXIT [SUCCESS|FAILURE|n|variable|:BindVariable]\r\n" +
                   "                   [COMMIT|ROLLBACK] | CONTINUE [COMMIT|ROLLBACK|NONE]}" +
                   "WHENEVER SQLERROR {EXIT [SUCCESS|FAILURE|WARNING|n|variable|:BindVariable] [COMMIT|ROLLBACK] | CONTINUE [COMMIT|ROLLBACK|NONE]}";

        internal const string ARCHIVE_LOG_LIST_USAGE = "Usage: ARCHIVE LOG LIST";

        internal const string SET_SQLCASE_COMMAND_USAGE = "Usage: SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}";

        internal const string SET_ESCCHAR_COMMAND_USAGE = "Usage: SET ESCCHAR [OFF | @ | ? | % ]";

        internal const string SET_SHOWMODE_USAGE = "Usage: SET SHOW[MODE] {ON | OFF}";

        internal const string SET_SQLBLANKLINES_COMMAND_USAGE = "Usage: SET SQLBL[ANKLINES] {ON | OFF}";

        internal const string SET_SQLTERMINATOR_COMMAND_USAGE = "Usage: SET SQLT[ERMINATOR] {; | c | ON | OFF}";

        internal const string SET_BLOCKTERMINATOR_COMMAND_USAGE = "Usage: SET BLO[CKTERMINATOR] {. | c | ON | OFF}";

        internal const string SET_FLAGGER_USAGE = "Usage: SET FLAGGER { OFF | ENTRY | INTERMEDIATE | FULL }";

        /// <summary>
        /// Holds only the syntax, with no "Usage:" prefix.
        /// </summary>
        internal const string SET_SUFFIX_SYNTAX_ERROR = "SET SUF[FIX] {SQL | text}";

        internal const string DEL_COMMAND_USAGE = "Usage: L[IST] [n | n m | n  * | n LAST | * | * n | * LAST | LAST]";

        internal const string SAVE_COMMAND_USAGE = "Usage: SAV[E] [FILE] file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";

        internal const string STORE_COMMAND_USAGE = "Usage: STORE SET file_name[.ext] [CRE[ATE]|REP[LACE]|APP[END]]";

        internal const string SET_CONCAT_USAGE = "Usage: SET CON[CAT] {. | c | ON | OFF}";

        internal const string SET_ERRORLOGGING_SYNTAX_ERROR = "Usage: SET ERRORL[OGGING] {ON | OFF} [TABLE [schema.]tablename] [TRUNCATE] [IDENTIFIER identifier]";

        internal const string SET_COLINVISIBLE_USAGE = "Usage: SET COLINVI[SIBLE] {ON | OFF}";

        internal const string SET_XMLOPTIMIZATIONCHECK_USAGE = "Usage: SET XMLOPT[IMIZATIONCHECK] {ON | OFF}";

        /// <summary>
        /// The plain form, for printing directly.
        /// </summary>
        internal const string SET_DESCRIBE_USAGE = "Usage: SET DESCRIBE [DEPTH {1|n|ALL}] [LINENUM {ON|OFF}] [INDENT {ON|OFF}]";

        internal const string SET_SQL_CONTINUE_COMMAND_USAGE = "Usage: SET SQLCO[NTINUE] {> | text}";

        /// <summary>
        /// When passed as a composite format string to String.Format, each doubled brace becomes
        /// one brace, which gives the same text as SET_DESCRIBE_USAGE.
        /// </summary>
        internal const string SET_DESCRIBE_USAGEESC = "Usage: SET DESCRIBE [DEPTH {{1|n|ALL}}] [LINENUM {{ON|OFF}}] [INDENT {{ON|OFF}}]";

        /// <summary>
        /// The second line starts with a space so the remaining MARKUP options print indented.
        /// </summary>
        internal const string SET_MARKUP_COMMAND_USAGE = "Usage: SET MARKUP HTML [ON|OFF] [HEAD text] [BODY text]\r\n" +
                            " [TABLE text] [ENTMAP {ON|OFF}] [SPOOL {ON|OFF}] [PRE[FORMAT] {ON|OFF}]";

        /// <summary>
        /// The version argument is written as version.release with an optional update part.
        /// </summary>
        internal const string SET_SQLPLUS_COMPATIBILITY_COMMAND_USAGE = "Usage: SET SQLPLUSCOMPAT[IBILITY] version.release.[update]";

        internal const string SHOW_ERROR_USAGE = "Usage: SHOW ERRORS [{ FUNCTION | PROCEDURE | PACKAGE |\r\n" +
                                                   "   PACKAGE BODY | TRIGGER | VIEW\r\n" +
                                                   "   | TYPE | TYPE BODY | DIMENSION\r\n" +
                                                   "   | JAVA SOURCE | JAVA CLASS } [schema.]name]";

        /// <summary>
        /// Accepts an instance path or the LOCAL keyword.
        /// </summary>
        internal const string SET_INSTANCE_COMMAND_USAGE = "Usage: SET INSTANCE [instance_path | LOCAL]";

        /// <summary>
        /// Builds the full message for a failed parse. For example, passing SET_ECHO_USAGE returns
        /// SYNTAX_ERROR, then Environment.NewLine, then "Usage: SET ECHO {ON | OFF}".
        /// </summary>
        internal static string AddSyntaxErrorMessage(string usage)
        {
            // An empty string is not null, so it still gets the prefix and a line break and the
            // result ends with a newline. Environment.NewLine follows the platform, so the break
            // between the prefix and the usage can differ from the fixed "\r\n" inside the usage
            // text.
            if (null != usage) {
                usage = OracleSQLPlusErrorMessages.SYNTAX_ERROR + Environment.NewLine + usage;
            } else {
                // With no usage text, only the shared syntax-error message is returned, with no
                // trailing line break.
                usage = OracleSQLPlusErrorMessages.SYNTAX_ERROR;
            }
            // The result is never null, because both branches assign a string that starts with
            // SYNTAX_ERROR.
            return usage;
        }
    }
}
