/*
 * Holds keyword text, abbreviated keyword forms, composite format strings, HTML fragments and
 * numeric limits as const or static members of one partial class. Const members are copied into
 * each place that uses them, while the static fields are assigned once when the type initializes,
 * in declaration order. The static constructor then sorts PREFIXES_OBJECT_TYPES in place. Many
 * members are format strings that expect a fixed number of arguments. Several pairs hold identical
 * text under different names, so editing one never updates its twin.
 */
namespace Oracle.Tools.Shared.ManagedSqlPlus
{
    /// <summary>
    /// Oracle SQL*Plus script commands constants.
    /// </summary>
    internal partial class OracleSQLPlusConstants
    {

        // VS SDK constants.
        internal const string VS_PATH_ENVIRONMENT_VARIABLE_NAME = "DevEnvDir";

        // SQL*PLUS Commands

        //COMMIT
        internal const string COMMIT_COMMAND = "COMMIT";

        /// <summary>
        /// COMMIT_COMMAND and ROLLBACK_COMMAND hold the bare keywords with no trailing semicolon or
        /// terminator.
        /// </summary>
        internal const string ROLLBACK_COMMAND = "ROLLBACK";

        /// <summary>
        /// Each of these three format strings reads only slot {0}. Formatting with no argument
        /// throws FormatException, and any extra arguments are ignored.
        /// </summary>
        internal const string SESSION_INPUT_SCRIPT_FILE = "Input Parameters scrPath= {0}";
        internal const string SESSION_PARSER_USED = "Parser used ={0}";
        internal const string PARSING_OUTPUT = "Parsing output = {0}";
        /// <summary>
        /// A TimeSpan custom format, where literal colons must be escaped or TimeSpan.ToString
        /// throws FormatException. For 1 h 2 min 3.45 s it gives "01:02:03:45", because ff is
        /// hundredths and uses the same colon separator as the other fields.
        /// </summary>
        internal const string SET_TIMING_DURATION_FORMAT = "hh\\:mm\\:ss\\:ff";

        // new bind variable declaration

        internal static char SPACE = " ".ToCharArray()[0];

        /// <summary>
        /// Unlike the const members, COLON is a static field assigned at type initialization, so
        /// callers read its value at run time instead of having it copied in.
        /// </summary>
        internal static string COLON = ':'.ToString();

        /// <summary>
        /// Upper-case datatype keywords. NUM also feeds SET_NUMWIDTH_SHORT_NAME, so changing NUM
        /// changes both.
        /// </summary>
        internal const string BINARY_DOUBLE = "BINARY_DOUBLE";
        internal const string BINARY_FLOAT = "BINARY_FLOAT";
        internal const string CHAR = "CHAR";
        internal const string DATE = "DATE";
        internal const string NUMBER = "NUMBER";
        internal const string NUM = "NUM";
        internal const string VARCHAR2 = "VARCHAR2";
        internal const string FOR = "FOR";
        internal const string PROMPT = "PROMPT";
        internal const string HIDE = "HIDE";
        internal const string SEMICOLON = ";";
        internal const string DATA_SOURCE = "DATA SOURCE";
        internal const string DBA_PRIVILEGE = "DBA PRIVILEGE";
        internal const string PWORD = "PASSWORD";
        internal const string Pooling = "POOLING";
        /// <summary>
        /// A fixed ten-asterisk string. Its length is the same whatever text it stands in for.
        /// </summary>
        internal const string PWORD_MASK = "**********";
        internal const string USER_ID = "USER ID";
        internal const string FORWARDSLASH = "/";
        internal const string BACKSLASH = "\\";
        internal const string EQUAL = "=";
        /// <summary>
        /// CONTINUATION_CHAR and HYPHEN both hold "-", and each must be edited separately.
        /// </summary>
        internal const string CONTINUATION_CHAR = "-";
        internal const string AT_THE_RATE = "@";
        /// <summary>
        /// Holds only the shortened text, so the full word START is not equal to it under plain
        /// string equality.
        /// </summary>
        internal const string START = "STA";
        internal const string TRACE = "TRACE";
        internal const string ON = "ON";
        internal const string OFF = "OFF";
        internal const string OUT = "OUT";
        internal const string AMPERSAND = "&";
        internal const string DOUBLEAMPERSAND = "&&";
        /// <summary>
        /// These three-letter values are abbreviations, so a full word such as WRAPPED or TRUNCATED
        /// is not equal to any of them.
        /// </summary>
        internal const string SET_SERVEROUTPUT_UNLIMITED = "UNL";
        internal const string WRAPPED = "WRA";
        internal const string WORD_WRAPPED = "WOR";
        internal const string TRUNCATED = "TRU";
        internal const int SPOOL_SIZE = 800;
        internal const string SPOOL_COMMAND_FILE_MODE_CREATE = "CREATE";
        internal const string SPOOL_COMMAND_FILE_MODE_REPLACE = "REPLACE";
        internal const string SPOOL_COMMAND_FILE_MODE_APPEND = "APPEND";
        internal const string WHENEVER_OSERROR = "OSERROR";
        internal const string WHENEVER_SQLERROR = "SQLERROR";
        internal const string ERROR = "ERR";
        /// <summary>
        /// AUTOCOMMIT and AUTOCOMMIT_COMMAND_NAME hold the same text. SPOOL and SPOOL_COMMAND_NAME,
        /// TIMING and SET_TIMING_NAME, and similar pairs below work the same way.
        /// </summary>
        internal const string AUTOCOMMIT = "AUTOCOMMIT";
        internal const string SERVEROUTPUT = "SERVEROUTPUT";
        internal const string AUTOTRACE = "AUTOTRACE";
        internal const string SET_WRAP_COMMAND_NAME = "WRAP";
        internal const string SPOOL = "SPOOL";
        internal const string ECHO = "ECHO";
        internal const string FEEDBACK = "FEEDBACK";
        internal const string NULL = "NULL";
        internal const string LINE_SIZE = "LINESIZE";
        internal const string DEFINE_SHORTFORM = "DEF";
        internal const string ESCAPE = "ESCAPE";
        internal const string USER = "USER";
        internal const string TIMING = "TIMING";
        internal const string AUTOCOMMIT_COMMAND_NAME = "AUTOCOMMIT";
        internal const string DEFINE_COMMAND_NAME = "DEFINE";
        internal const string EXPLAIN = "EXPLAIN";
        internal const string STATISTICS = "STATISTICS";
        /// <summary>
        /// Takes three arguments: a name, a quoted character and its code in hex. With
        /// Hexadecimal_Format, '\\' (code 92) becomes 92.ToString("X"), so ("escape", "\\", "5C")
        /// gives escape "\" (hex 5C).
        /// </summary>
        internal const string SET_CHAR_COMMAND_ON = "{0} \"{1}\" (hex {2})";
        internal const string AUTOTRACE_COMMAND_NAME = "AUTOTRACE";
        internal const string SET_ESCAPE_COMMAND_NAME = "ESCAPE";
        internal const string SET_LINESIZE_COMMAND = "LINESIZE";
        internal const string SET_SERVEROUTPUT_COMMAND = "SERVEROUTPUT";
        internal const string SET_TIMING_NAME = "TIMING";
        internal const string SET_WRAP_COMMAND = "WRAP";
        internal const string SPOOL_COMMAND_NAME = "SPOOL";
        internal const string SET_FEEDBACK_COMMAND = "FEEDBACK";
        internal const string WHENEVER_COMMAND_NAME = "WHENEVER";
        internal const string EXIT = "EXIT";
        internal const string CONTINUE = "CONTINUE";
        internal const string EXITCOMMIT = "EXITCOMMIT";
        internal const string VERIFY = "VERIFY";
        internal const string TERMOUT = "TERMOUT";
        internal const string COLSEP = "COLSEP";
        internal const string HEADING = "HEADING";
        internal const string ARRAYSIZE = "ARRAYSIZE";
        /// <summary>
        /// Joins two numbers with a slash. For example, (3, 7) gives "3/7".
        /// </summary>
        internal const string LINENO_COLUMNNO = "{0}/{1}";
        internal const string LINE_NO = "LINE";
        internal const string COLUMN_NO = "COLUMN";
        internal const string ERROR_LABEL = "ERROR";
        internal const string AUTOPRINT = "AUTOPRINT";
        internal const string APPINFO = "APPINFO";
        internal const string TRIMS = "TRIMSPOOL";
        internal const string TRIM = "TRIMOUT";
        internal const string PAGE_SIZE = "PAGESIZE";
        internal const string SET_PAGE_SIZE_COMMAND_NAME = "PAGESIZE";
        internal const string TABLE_DATA = "TableData";
        internal const string EMPTY = "";
        /// <summary>
        /// Despite the SHORTFORM suffix, these four hold the full words. The *_COMMAND_NAME
        /// constants further down repeat the same text.
        /// </summary>
        internal const string SETSHOWMODESHORTFORM = "SHOWMODE";
        internal const string SETFLAGGERSHORTFORM = "FLAGGER";
        internal const string SETCOLINVISIBLESHORTFORM = "COLINVISIBLE";
        internal const string SETXMLOPTIMIZATIONCHECKSHORTFORM = "XMLOPTIMIZATIONCHECK";
        internal const string SETSQLNUMBER = "SQLNUMBER";
        internal const string SETLONGCHUNKSIZE = "LONGCHUNKSIZE";
        internal const string SQLPLUSCOMPATIBILITY = "SQLPLUSCOMPATIBILITY";
        internal const string CREATE = "CREATE";
        internal const string ALTER = "ALTER";
        /// <summary>
        /// char versions of the quote marks. The string forms are DOUBLEQUOTE and DOUBLE_QUOTE_STR.
        /// </summary>
        internal const char DOUBLE_QUOTE = '"';
        internal const char SINGLE_QUOTE = '\'';
        /// <summary>
        /// Joins a name and a state with one space. For example, ("ECHO", "ON") gives "ECHO ON".
        /// </summary>
        internal const string ONOFF_COMMAND_OUTPUT_FORMAT = "{0} {1}";
        internal const string Object = "Object";
        internal const string Array = "Array";
        internal const string Table = "Table";
        internal const string HYPHEN = "-";
        /// <summary>
        /// Full type names of the two provider exception classes, held as text. Matching against
        /// them by name needs no compile-time reference to either assembly.
        /// </summary>
        internal const string ManagedProviderExceptionType = "Oracle.ManagedDataAccess.Client.OracleException";
        internal const string ProviderExceptionType = "Oracle.DataAccess.Client.OracleException";

        /// <summary>
        /// A static field, not const, so its value is read at run time, like the other static
        /// strings in this class.
        /// </summary>
        internal static string NUMWIDTH = "NUMWIDTH";

        /// <summary>
        /// Name followed by a parenthesized size. For example, ("VARCHAR2", 20) gives
        /// "VARCHAR2(20)".
        /// </summary>
        internal static string BIND_VARIABLE_OUTPUT_FORMAT = "{0}({1})";
        /// <summary>
        /// Copies the value of the const NUM when the type initializes, so it holds "NUM".
        /// </summary>
        internal static string SET_NUMWIDTH_SHORT_NAME = NUM;
        /// <summary>
        /// Keeps at most three decimals and a signed three-digit exponent. 12345.678 gives
        /// "1.235E+004", and 0.00012 gives "1.2E-004".
        /// </summary>
        internal static string SCIENTIFIC_FORMAT = "{0:0.###E+000}";

        /// <summary>
        /// Always carriage return plus line feed, whatever Environment.NewLine is on the host.
        /// SLASH_N is the bare line feed.
        /// </summary>
        internal static readonly string NEW_LINE = '\r'.ToString() + '\n'.ToString();
        internal static readonly string SLASH_N = '\n'.ToString();

        internal const char SLASHNCHAR = '\n';

        internal const char SLASHRCHAR = '\r';

        /// <summary>
        /// Public on an internal class, so it can still be reached only where the class itself is
        /// visible.
        /// </summary>
        public static string LONG = "LONG";

        #region types

        /// <summary>
        /// A 'DECIMAL' type.
        /// </summary>
        internal const string Decimal = "DECIMAL";

        /// <summary>
        /// A 'DOUBLE' type.
        /// </summary>
        internal const string Double = "DOUBLE";

        /// <summary>
        /// A 'BinaryDouble' type.
        /// </summary>
        internal const string BinaryDouble = "BINARYDOUBLE";

        /// <summary>
        /// A 'INT16' type.
        /// </summary>
        internal const string Int16 = "INT16";

        /// <summary>
        /// A 'INT32' type.
        /// </summary>
        internal const string Int32 = "INT32";

        /// <summary>
        /// A 'INT64' type.
        /// </summary>
        internal const string Int64 = "INT64";

        /// <summary>
        /// A 'BinaryFloat' type.
        /// </summary>
        internal const string BinaryFloat = "BINARYFLOAT";

        #endregion types

        internal const string PACKAGE = "PACKAGE";

        internal const string TYPE = "TYPE";

        /// <summary>
        /// Body and BODY (further down) both hold "BODY" and must be edited separately.
        /// </summary>
        internal const string Body = "BODY";

        internal const string TIME = "TIME";

        /// <summary>
        /// The two-letter form of TIME.
        /// </summary>
        internal const string SET_TIME_COMMAND = "TI";

        /// <summary>
        /// In a DateTime format, hh is the 12-hour clock with no AM/PM marker, so 14:05:09 gives
        /// "02:05:09". The unescaped colons are the culture time separator, and this string cannot
        /// be used as a TimeSpan format.
        /// </summary>
        internal const string TIME_FORMART_HHMMSS = "hh:mm:ss";

        internal const string SQLPrompt = "SQL>";

        internal const string LOBOFFSET = "LOBOFFSET";

        internal const string LOBOFFSET_COMMAND_SHORTCUT = "LOBOF";

        /// <summary>
        /// Names of underscore-prefixed predefined variables. UNDERSCORE holds the prefix character
        /// on its own.
        /// </summary>
        internal const string _CONNECT_IDENTIFIER = "_CONNECT_IDENTIFIER";

        internal const string _USER = "_USER";

        internal const string _DATE = "_DATE";

        internal const string _PRIVILEGE = "_PRIVILEGE";

        internal const string SQLPROMPT_COMMAND_NAME = "SQLPROMPT";

        internal const string SQLP = "SQLP";

        internal const char UNDERSCORE = '_';

        /// <summary>
        /// Valid range is ARRAY_SIZE_MIN to ARRAY_SIZE_MAXIMUM, which is 1 to 5000, and the default
        /// of 15 lies inside it.
        /// </summary>
        internal const int ARRAY_SIZE_DEFAULT = 15;

        internal const int ARRAY_SIZE_MAXIMUM = 5000;

        internal const int ARRAY_SIZE_MIN = 1;

        /// <summary>
        /// SNAPSHOT is a prefix of SNAPSHOTLOG, and MATERIALIZED_VIEW is a prefix of
        /// MATERIALIZED_VIEW_LOG. Any StartsWith test must check the longer form first, or the
        /// shorter one matches both.
        /// </summary>
        internal const string SNAPSHOT = "SNAPSHOT";

        internal const string SNAPSHOTLOG = "SNAPSHOTLOG";

        internal const string MATERIALIZED_VIEW = "MATERIALIZED VIEW";

        internal const string MATERIALIZED_VIEW_LOG = "MATERIALIZED VIEW LOG";

        internal const string INSTANCE = "INSTANCE";

        internal const string RECSEPCHAR = "RECSEPCHAR";

        internal const string RECSEP = "RECSEP";

        internal const string WR = "WR";

        internal const string EA = "EA";

        internal const string TEMP_PWORD = "TIGER";

        internal const string NOARCHIVELOG = "NOARCHIVELOG";

        internal const string ARCHIVELOG = "ARCHIVELOG";

        internal const string MANUAL = "MANUAL";

        internal const string ENABLE = "ENABLE";

        internal const string USE_DB_RECOVERY_FILE_DEST = "USE_DB_RECOVERY_FILE_DEST";

        internal const string SYSDBA = "SYSDBA";

        internal const string SYSOPER = "SYSOPER";

        /// <summary>
        /// char constants. The parentheses exist both as strings here and as chars in the REFCURSOR
        /// region.
        /// </summary>
        internal const char LEFT_SQUARE_BRACKET = '[';

        internal const char RIGHT_SQUARE_BRACKET = ']';

        internal const string LEFT_PARENTHESIS = "(";

        internal const string RIGHT_PARENTHESIS = ")";

        internal const string PIPE = "|";

        internal const string QUESTION_MARK = "?";

        /// <summary>
        /// Matches any run of whitespace, including tabs and line breaks. Regex.Split("SET
        /// ECHO\tON", pattern) gives "SET", "ECHO" and "ON".
        /// </summary>
        internal const string ONE_OR_MORE_SPACES_REGEX = @"\s+";

        /// <summary>
        /// The fourth argument comes out first. Arguments (a, b, c, d) give "d a b c", and passing
        /// fewer than four throws FormatException.
        /// </summary>
        internal static string AUTOTRACE_SHOW_MESSAGE = "{3} {0} {1} {2}";

        internal const string ENABLED = "ENABLED";

        internal const string APPINFO_DEFAULT_VALUE = "Oracle Developer Tools For Visual Studio";

        /// <summary>
        /// The default text is 40 characters long, within this 48-character limit.
        /// </summary>
        internal const int APPINFO_MAX_SIZE = 48;

        internal const string APPINFO_File_FORMAT = "{0:00}" + "@" + "{1}";

        /// <summary>
        /// Same layout as APPINFO_File_FORMAT with '&lt;' inserted after the '@'. For example, (1,
        /// "name") gives "01@&lt;name".
        /// </summary>
        internal const string APPINFO_TRUNC_FILE_FORMAT = "{0:00}@<{1}";

        internal const string FROM = "FROM";
        internal const string TO = "TO";

        internal const string CopyCommit = "COPYCOMMIT";

        internal const string XQUERY = "XQUERY";

        internal const string XQUERY_BASEURI = "BASEURI";
        internal const string XQUERY_ORDERING = "ORDERING";
        internal const string XQUERY_NODE = "NODE";
        internal const string XQUERY_CONTEXT = "CONTEXT";

        /// <summary>
        /// Each declaration format ends with "; ", so several of them can be joined one after
        /// another. For example, ordering with "unordered" gives "declare ordering unordered; ".
        /// </summary>
        internal const string XQUERY_BASEURI_SET_FORMAT = "declare base-uri \"{0}\"; ";
        internal const string XQUERY_ORDERING_SET_FORMAT = "declare ordering {0}; ";
        internal const string XQUERY_NODE_SET_FORMAT = "declare node {0}; ";
        /// <summary>
        /// Places the argument inside single quotes as an xmlquery literal.
        /// </summary>
        internal const string XQUERY_CONTEXT_SET_FORMAT = "passing xmlquery('{0}' returning content)";

        internal const string DEFAULT = "DEFAULT";

        internal const string BYVALUE = "BYVALUE";

        internal const string BYREFERENCE = "BYREFERENCE";

        internal const string UNORDERED = "UNORDERED";

        internal const string ORDERED = "ORDERED"; 

        /// <summary>
        /// Stored without a leading dot. Path.ChangeExtension accepts it as is and adds the dot
        /// itself.
        /// </summary>
        internal const string DefaultFileExtension = "sql";

        #region REFCURSOR

        /// <summary>
        /// Open Parenthesis char constant.
        /// </summary>
        internal const char OPEN_PARENTHESIS = '(';

        /// <summary>
        /// Close Parenthesis char constant.
        /// </summary>
        internal const char CLOSE_PARENTHESIS = ')';

        /// <summary>
        /// Ref cursor string constant.
        /// </summary>
        internal const string REFCURSOR = "REFCURSOR";

        /// <summary>
        /// Ref cursor tyoe string constant.
	    /// </summary>
        internal const string REF_CURSOR_TYPE = "REF CURSOR";

        /// <summary>
        /// Varchar2 Constant.
        /// </summary>
        internal const string Varchar2 = "Varchar2";

        /// <summary>
        /// Create Table string constant.
        /// </summary>
        internal const string CREATE_TABLE = "CREATE TABLE";

        /// <summary>
        /// Not Null string constant.
        /// </summary>
        internal const string NOT_NULL = "NOT NULL";

        /// <summary>
        /// Primary Key constant.
        /// </summary>
        internal const string PRIMARY_KEY = "PRIMARY KEY";

        /// <summary>
        /// Insert Into string constant.
        /// </summary>
        internal const string INSERT_INTO = "INSERT INTO";

        /// <summary>
        /// Open Curly Braces string constants.
        /// </summary>
        internal const string OPEN_CURLY_BRACES = "{";

        /// <summary>
        /// Close Curly Braces string constants.
	    /// </summary>	
        internal const string CLOSE_CURLY_BRACES = "}";

        /// <summary>
        /// Values keyword constant
        /// </summary>
        internal const string VALUES = "VALUES";

        #endregion REFCURSOR

        internal const string COPYTYPECHECK = "COPYTYPECHECK";

        internal const string BindVariableName = "BINDVARIABLE";

        internal const string SET = "SET";

        /// <summary>
        /// SQLCASE setting command or "set" sub command constant.
        /// </summary>
        internal const string SQLCASE = "SQLCASE";

        /// <summary>
        /// Mixed string constant.
        /// </summary>
        internal const string MixedShortcut = "MIX";

        /// <summary>
        /// Lower string constant.
        /// </summary>
        internal const string LowerShortcut = "LO";

        /// <summary>
        /// Upper string constant.
        /// </summary>
        internal const string UpperShortcut = "UP";

        /// <summary>
        /// SQL string constant.
        /// </summary>
        internal const string SQL = "SQL";

        internal const string SUFFIX = "SUFFIX";

        internal const string SHOWMODE_COMMAND_NAME = "SHOWMODE";

        internal const string FLAGGER_COMMAND_NAME = "FLAGGER";

        internal const string FULL = "FULL";

        internal const string ENTRY = "ENTRY";

        internal const string COLINVISIBLE_COMMAND_NAME = "COLINVISIBLE";

        internal const string XMLOPTIMIZATION_COMMAND_NAME = "XMLOPTIMIZATIONCHECK";

        /// <summary>
        /// ESCCHAR Constant.
        /// </summary>
        internal const string ESCCHAR = "ESCCHAR";

        /// <summary>
        /// ORACLE_SID Constant.
        /// </summary>
        internal const string ORACLE_SID = "ORACLE_SID";

        /// <summary>
        /// ORACLE_HOME Constant.
        /// </summary>
        internal const string ORACLE_HOME = "ORACLE_HOME";

        /// <summary>
        /// Percentage_Symbol Constant.
        /// </summary>
        internal const string Percentage_Symbol = "%";

        /// <summary>
        /// SQLBLANKLINES Constant.
        /// </summary>
        internal const string SQLBLANKLINES = "SQLBLANKLINES";

        /// <summary>
        /// SQLT Constant.
        /// </summary>
        internal const string SQLTERMINATOR_SHORT_CUT = "SQLT";

        /// <summary>
        /// blockterminator Constant.
        /// </summary>
        internal const string PLSQLBLOCKTERMINATOR_SHORT_CUT = "BLOCKTERMINATOR";

        /// <summary>
        /// For display of commands with ON/OFF
        /// </summary>
        internal const string STORE_COMMAND_OUTPUT_FORMAT_ONOFF = "set {0} {1}";

        /// <summary>
        /// For display of commands with value.
        /// </summary>
        internal const string STORE_COMMAND_OUTPUT_FORMAT_VALUE = "set {0} \"{1}\"";

        /// <summary>
        /// For integer commands.
        /// </summary>
        internal const string STORE_COMMAND_OUTPUT_FORMAT = "set {0}";

        /// <summary>
        /// Its value is lower case, unlike PLSQLBLOCKTERMINATOR_SHORT_CUT, so an ordinal
        /// case-sensitive comparison tells them apart.
        /// </summary>
        internal const string BLOCKTERMINATOR = "blockterminator";

        internal const string SQLTERMINATOR = "SQLTERMINATOR";

        internal const string Concat = "Concat";

        internal const string ERRORLOGGING = "ERRORLOGGING";

        internal const string TRUNCATE = "TRUNCATE";

        internal const string IDENTIFIER = "IDENTIFIER";

        internal const string SPERRORLOG = "SPERRORLOG";

        internal const string USERNAME = "USERNAME";

        internal const string TIMESTAMP = "TIMESTAMP";

        internal const string SCRIPT = "SCRIPT";

        internal const string CLOB = "CLOB";

        internal const string MESSAGE = "MESSAGE";

        internal const string STATEMENT = "STATEMENT";

        /// <summary>
        /// Same text as DOUBLE_QUOTE_STR.
        /// </summary>
        internal const string DOUBLEQUOTE = "\"";

        /// <summary>
        /// Same text as SQLBLANKLINES.
        /// </summary>
        internal const string SQL_BLANKLINES = "SQLBLANKLINES";

        /// <summary>
        /// Upper-case hex specifier: 255 gives "FF", whereas "x" would give "ff".
        /// </summary>
        internal const string Hexadecimal_Format = "X";

        /// <summary>
        /// SETSHOWMODEOLD and SETSHOWMODENEW each end with CR LF, so the old and new lines can be
        /// joined directly.
        /// </summary>
        internal const string SETSHOWMODEOLD = "old: {0}\r\n";

        internal const string SETSHOWMODENEW = "new: {0}\r\n";

        internal const string DESCRIBE = "DESCRIBE";

        internal const string DEPTH = "DEPTH";

        internal const string LINENUM = "LINENUM";

        internal const string INDENT = "INDENT";

        internal const string ALL = "ALL";

        internal const string SHOW = "SHOW";

        internal const string SETSQLCONTINUE = "SQLCONTINUE";

        internal const string UNDERLINE = "UNDERLINE";

        /// <summary>
        /// Lower-case value, unlike most keywords here.
        /// </summary>
        internal const string MARKUP = "markup";

        internal const string HTML = "HTML";

        internal const string HEAD = "HEAD";

        internal const string BODY = "BODY";

        internal const string TABLE = "TABLE";

        internal const string SPOOL_ARG = "SPOOL";

        internal const string ENTMAP = "ENTMAP";

        internal const string PREFORMAT = "PREFORMAT";

        /// <summary>
        /// LINE_BREAK adds no line ending. HTML_TABLE_LINE_BREAK is the same tag followed by CR LF.
        /// </summary>
        internal const string LINE_BREAK = "<br>";

        internal const string HTML_TABLE_BEGIN_ROWDATA_TAG = "<td>";

        internal const string HTML_TABLE_END_ROWDATA_TAG = "</td>";

        internal const string HTML_TABLE_BEGIN_ROWHEADER_TAG = "<th scope=\"col\">";

        internal const string HTML_TABLE_END_ROWHEADER_TAG = "</th>";

        /// <summary>
        /// HTML_TABLE_BEGIN_TAG and HTML_TABLE_END_TAG are the two halves of HTML_TABLE_TAG. The
        /// begin tag takes the table attributes in {0}.
        /// </summary>
        internal const string HTML_TABLE_BEGIN_TAG = "<table {0}>\r\n";

        internal const string HTML_TABLE_END_TAG = "\r\n</table>\r\n";

        /// <summary>
        /// Joined at compile time. {0} takes the attributes and {1} the table body.
        /// </summary>
        internal const string HTML_TABLE_TAG = "<table {0}>\r\n" +
													"{1}" +
												"\r\n</table>\r\n";

        /// <summary>
        /// Wraps already-built cells in a row with CR LF around them.
        /// </summary>
        internal const string HTML_TABLE_ROW = "<tr>\r\n{0}</tr>\r\n";

        internal const string HTML_TABLE_HEAD = "<th scope=\"col\">\r\n{0}\r\n</th>\r\n";

        internal const string HTML_TABLE_ROW_DATA = "<td>\r\n{0}\r\n</td>\r\n";

        /// <summary>
        /// {1} is the align value, such as Right or Left defined below. For example, ("5", "right")
        /// gives a cell with align="right" around 5.
        /// </summary>
        internal const string HTML_TABLE_ROW_DATA_WITH_ALIGNMENT = "<td align=\"{1}\">\r\n{0}\r\n</td>\r\n";

        internal const string HTML_TABLE_PRE_TAG = "<pre>\r\n{0}</pre>\r\n";

        internal const string HTML_TABLE_LINE_BREAK = "<br>\r\n";

        /// <summary>
        /// Starts with a space. Put into "&lt;table {0}&gt;", it leaves two spaces after the tag
        /// name, which HTML ignores.
        /// </summary>
        internal const string HTML_TABLE_DEFAULT_ATTRIBUTES = " border='1' width='90%' align='center' summary='Script output'";

        /// <summary>
        /// Contains literal CSS braces. It must be passed as a format argument, never used as a
        /// format string, or String.Format throws FormatException.
        /// </summary>
        internal const string HTML_HEAD_DEFAULT = "<style type='text/css'> body {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;} p {font:10pt Arial,Helvetica,sans-serif; color:black; background:White;} table,tr,td {font:10pt Arial,Helvetica,sans-serif; color:Black; background:#f7f7e7; padding:0px 0px 0px 0px; margin:0px 0px 0px 0px;} th {font:bold 10pt Arial,Helvetica,sans-serif; color:#336699; background:#cccc99; padding:0px 0px 0px 0px;} h1 {font:16pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; border-bottom:1px solid #cccc99; margin-top:0pt; margin-bottom:0pt; padding:0px 0px 0px 0px;-} h2 {font:bold 10pt Arial,Helvetica,Geneva,sans-serif; color:#336699; background-color:White; margin-top:4pt; margin-bottom:0pt;} a {font:9pt Arial,Helvetica,sans-serif; color:#663300; background:#ffffff; margin-top:0pt; margin-bottom:0pt;vertical-align:top;}</style><title>ODT Report</title>\r\n";

        internal const string HTML_HEAD_METATAG = "\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=US-ASCII\">\r\n<meta name=\"generator\" content=\"ODT\">\r\n"; 

        /// <summary>
        /// Repeats the text of HTML_HEAD_METATAG without its leading CR LF. {0} takes the head
        /// content, for example HTML_HEAD_DEFAULT.
        /// </summary>
        internal const string HTML_HEAD_TAG = "<head>\r\n" + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=US-ASCII\">\r\n<meta name=\"generator\" content=\"ODT\">\r\n" + 
												"{0}" + 
											"</head>";

        /// <summary>
        /// HTML_BEGIN_TAG and HTML_END_TAG are the outer wrapper for a whole page.
        /// </summary>
        internal const string HTML_BEGIN_TAG = "<html>\r\n";

        internal const string HTML_END_TAG = "\r\n</html>";

        internal const string HTML_NON_BRK_SPACE = "&nbsp;";

        internal const string HTML_BOLD_BEGIN_TAG = "<b>";

        internal const string HTML_BOLD_END_TAG = "</b>";

        /// <summary>
        /// SHOW_INTEGER_COMMAND_MESSAGE prints the value bare, and SHOW_TEXT_COMMAND_MESAGE wraps
        /// it in double quotes. ("COLSEP", "|") gives COLSEP "|".
        /// </summary>
        internal const string SHOW_INTEGER_COMMAND_MESSAGE = "{0} {1}";

        internal const string SHOW_TEXT_COMMAND_MESAGE = "{0} \"{1}\"";

        internal const string WRAP = "WRAP";

        internal const string RESSEP_WRAPPED = "WRAPPED";

        internal const string SEPRATOR = "SEP";

        internal const string SYSTEM_VARIABLE = "SYSTEM_VARIABLE";

        internal const string ERRORS = "ERRORS";

        internal static string REPHEADER = "REPHEADER";

        internal static string TTITLE = "TTITLE";

        internal static string BTITLE = "BTITLE";

        internal static string REPFOOTER = "REPFOOTER";

        internal static string SQLCODE = "SQLCODE";

        /// <summary>
        /// Needs four arguments, in slots {0} to {3}. Fewer arguments throw FormatException.
        /// </summary>
        internal static string TTIOBSOLETEFORMAT = "TTITLE ON LEFT {0} tab 1 {1} tab 1 {2}  RIGHT Page SQL.PNO SKIP CENTER {3} SKIP SKIP";

        internal const string HTML_REP_HEADER_TABLE_DEFAULT_ATTRIBUTES = "width='90%' align='center' summary='Script output'";

        internal const string HTML_CENTER_TAG = "<center>{0}</center>";

        internal const string HTML_PARA_TAG = "<p>";

        /// <summary>
        /// LNO and PNO are the bare suffixes. SQL_LNO and SQL_PNO further down hold the dotted full
        /// names.
        /// </summary>
        internal static string SQLLNO = "LNO";

        internal static string SQLPNO = "PNO";

        internal const char TAB = '\t';

        /// <summary>
        /// Static field initializers run in textual order, and SPACE is declared above this array,
        /// so the array already holds the space. Moved above SPACE, it would capture '\0' instead.
        /// "a\t b".Split(SEPRATOR_CHARS) gives "a", "" and "b" unless empty entries are removed.
        /// </summary>
        internal static char[] SEPRATOR_CHARS = { TAB, SPACE };

        /// <summary>
        /// BREAK, ROW and REPORT are upper case, while the subkeywords are lower case.
        /// Case-sensitive comparisons must match these exact spellings.
        /// </summary>
        internal static string BREAK = "BREAK";

        internal static string NODUP = "nodup";

        internal static string DUP = "dup";

        internal static string PAGE = "page";

        internal static string SKIP = "skip";

        internal static string BREAK_ON = "break on";

        internal static string ROW = "ROW";

        internal static string REPORT = "REPORT";

        internal static string SKI = "ski";

        internal const string NEWPAGE = "NEWPAGE";

        internal const string NONE = "NONE";

        internal const string EMBEDDED = "EMBEDDED";

        internal static string COMPUTE = "COMPUTE";

        internal static string OF = "OF";

        internal static string LABEL = "LABEL";

        /// <summary>
        /// Lower-case names. Number is "number", distinct from the upper-case NUMBER.
        /// </summary>
        internal const string AVG = "avg";
        internal const string COUNT = "count";
        internal const string MINIMUM = "minimum";
        internal const string MAXIMUM = "maximum";
        internal const string Number = "number";
        internal const string SUM = "sum";
        internal const string STD = "std";
        internal const string VARIANCE = "variance";

        /// <summary>
        /// A static array whose fixed order is AVG through VARIANCE. It is built from the const
        /// members, so their values are always available here.
        /// </summary>
        internal static string[] COMPUTEFUNCTIONSDISPLAYORDER = { AVG, COUNT, MINIMUM, MAXIMUM, Number, SUM, STD, VARIANCE };

        internal const string Right = "right";
        internal const string Left = "left";

        /// <summary>
        /// One quoted argument. ("Total") gives BTITLE CENTER SKIP 1 "Total".
        /// </summary>
        internal const string BOTTOM_TITLE_OBSOLTE_FORMAT = "BTITLE CENTER SKIP 1 \"{0}\"";

        internal const string SQL_LNO = "SQL.LNO";

        internal const string SQL_PNO = "SQL.PNO";

        internal const string SQL_CODE = "SQL.CODE";

        internal const string SQL_RELEASE = "SQL.RELEASE";

        internal const string SQL_USER = "SQL.USER";


        internal const string CMDSEP = "CMDSEP";

        internal const string Hash_Symbol = "#";

        internal const string SQLPREFIX = "SQLPREFIX";

        internal const string STOP = "STOP";

        internal const string NO = "no";

        internal const string START_WORD = "start";

        /// <summary>
        /// Four two-digit fields. (0, 1, 5, 7) gives "00:01:05.07".
        /// </summary>
        internal const string ELAPSEDTIME_FORMAT = "{0:00}:{1:00}:{2:00}.{3:00}";

        internal const string DOLLAR_SYMBOL = "$";

        internal const string HEADSEP = "HEADSEP";

        /// <summary>
        /// Sorted in place by the static constructor, after this initializer has run.
        /// </summary>
        internal static string[] PREFIXES_OBJECT_TYPES = { "NOFORCE", "PUBLIC" };

        /// <summary>
        /// Underscore-prefixed predefined variable names, matching the other _ names above.
        /// </summary>
        internal const string SQLPLUSRELEASE = "_SQLPLUS_RELEASE";

        internal const string ORACLERELEASE = "_O_RELEASE";
        internal const string EDITORNAME = "VISUAL STUIDO TEXT EDITOR";
        internal const string SQLPLUSEDITOR = "_EDITOR";
        internal const string ORACLEVERSION = "_O_VERSION";

        /// <summary>
        /// The form-feed character.
        /// </summary>
        internal const char PageBreak = '\f';

        internal const string LOG = "LOG";

        internal const string ARCHIVE = "ARCHIVE";

        internal const string LIST = "LIST";

        /// <summary>
        /// FILESEPRATORCHAR and FILESEPRATORSTR hold the same single space as a char and a string.
        /// </summary>
        internal const char FILESEPRATORCHAR = ' ';

        internal const string FILESEPRATORSTR = " ";

        internal const string PLUS = "+";

        internal const string DOUBLE_QUOTE_STR = "\"";

        internal const char SEMICOLON_CHAR = ';';

        /// <summary>
        /// Runs once, after every static field initializer, before the type is first used. It sorts
        /// PREFIXES_OBJECT_TYPES with the default string comparer, so the array stays ordered, as
        /// Array.BinarySearch requires, whatever order prefixes are added in.
        /// </summary>
        static OracleSQLPlusConstants()
        {
            System.Array.Sort(PREFIXES_OBJECT_TYPES);
        }

        /// <summary>
        /// Ends with a colon and a space. For example, ("deptno") gives "Enter value for deptno: ".
        /// </summary>
        internal const string SUBSTITUTION_VALUE_PROMPT = "Enter value for {0}: ";

        /// <summary>
        /// Same character as the static SPACE, but as a const.
        /// </summary>
        internal const char CharSpace = ' ';
        #region Ctor

        /// <summary>
        /// An empty public constructor. Every member shown is static or const, so an instance holds
        /// no state.
        /// </summary>
        public OracleSQLPlusConstants()
        {
        }

        #endregion

    }
}
