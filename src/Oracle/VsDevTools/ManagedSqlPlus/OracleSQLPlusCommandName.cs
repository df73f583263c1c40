/*
 * Holds the full text of each SET command as a string constant, written in upper case with the
 * whole keyword and no abbreviation. Each field name is its value with spaces turned into
 * underscores, so SET XQUERY BASEURI becomes SET_XQUERY_BASEURI. Because these are const fields,
 * their values are fixed at compile time and copied as literals into every place in the assembly
 * that reads them.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// This class has constants for SET command.
    /// </summary>
    internal class OracleSQLPlusCommandName
    {
        /// <summary>
        /// Every value is the word SET, one space, then the option keyword;
        /// OracleSQLPlusCommandDescription.GetName splits a name and returns the lowercased word
        /// after SET, so a description named with this value would give appinfo.
        /// </summary>
        internal const string SET_APPINFO = "SET APPINFO";
        internal const string SET_ARRAYSIZE = "SET ARRAYSIZE";
        internal const string SET_AUTOCOMMIT = "SET AUTOCOMMIT";
        internal const string SET_AUTOPRINT = "SET AUTOPRINT";
        internal const string SET_AUTORECOVERY = "SET AUTORECOVERY";
        internal const string SET_AUTOTRACE = "SET AUTOTRACE";
        internal const string SET_BLOCKTERMINATOR = "SET BLOCKTERMINATOR";
        internal const string SET_CMDSEP = "SET CMDSEP";
        internal const string SET_COLINVISIBLE = "SET COLINVISIBLE";
        internal const string SET_COLSEP = "SET COLSEP";
        /// <summary>
        /// COMPATIBILITY is also the tail of SQLPLUSCOMPATIBILITY further down, so only a
        /// whole-string comparison separates the two values; a suffix or contains test on the text
        /// would match both.
        /// </summary>
        internal const string SET_COMPATIBILITY = "SET COMPATIBILITY";
        internal const string SET_COLJSON = "SET COLJSON";
        internal const string SET_CONCAT = "SET CONCAT";
        internal const string SET_COPYCOMMIT = "SET COPYCOMMIT";
        internal const string SET_COPYTYPECHECK = "SET COPYTYPECHECK";
        internal const string SET_DEFINE = "SET DEFINE";
        internal const string SET_DESCRIBE = "SET DESCRIBE";
        internal const string SET_ECHO = "SET ECHO";
        internal const string SET_EDITFILE = "SET EDITFILE";
        internal const string SET_EMBEDDED = "SET EMBEDDED";
        internal const string SET_ERRORLOGGING = "SET ERRORLOGGING";
        internal const string SET_ESCAPE = "SET ESCAPE";
        internal const string SET_ESCCHAR = "SET ESCCHAR";
        internal const string SET_EXITCOMMIT = "SET EXITCOMMIT";
        internal const string SET_FEEDBACK = "SET FEEDBACK";
        internal const string SET_FLAGGER = "SET FLAGGER";
        internal const string SET_FLUSH = "SET FLUSH";
        internal const string SET_HEADING = "SET HEADING";
        internal const string SET_HEADSEP = "SET HEADSEP";
        internal const string SET_INSTANCE = "SET INSTANCE";
        internal const string SET_LINESIZE = "SET LINESIZE";
        internal const string SET_LOBOFFSET = "SET LOBOFFSET";
        internal const string SET_LOGSOURCE = "SET LOGSOURCE";
        /// <summary>
        /// SET LONG is a prefix of SET LONGCHUNKSIZE on the next line, so code that compares these
        /// values must compare whole strings to keep the two options apart.
        /// </summary>
        internal const string SET_LONG = "SET LONG";
        internal const string SET_LONGCHUNKSIZE = "SET LONGCHUNKSIZE";
        internal const string SET_MARKUP = "SET MARKUP";
        internal const string SET_NEWPAGE = "SET NEWPAGE";
        internal const string SET_NULL = "SET NULL";
        internal const string SET_NUMFORMAT = "SET NUMFORMAT";
        internal const string SET_NUMWIDTH = "SET NUMWIDTH";
        internal const string SET_PAGESIZE = "SET PAGESIZE";
        internal const string SET_PAUSE = "SET PAUSE";
        internal const string SET_RECSEP = "SET RECSEP";
        internal const string SET_RECSEPCHAR = "SET RECSEPCHAR";
        internal const string SET_SECUREDCOL = "SET SECUREDCOL";
        internal const string SET_SERVEROUTPUT = "SET SERVEROUTPUT";
        internal const string SET_SHIFTINOUT = "SET SHIFTINOUT";
        internal const string SET_SHOWMODE = "SET SHOWMODE";
        internal const string SET_SQLBLANKLINES = "SET SQLBLANKLINES";
        internal const string SET_SQLCASE = "SET SQLCASE";
        internal const string SET_SQLCONTINUE = "SET SQLCONTINUE";
        internal const string SET_SQLNUMBER = "SET SQLNUMBER";
        /// <summary>
        /// The value is the single keyword SQLPLUSCOMPATIBILITY after SET, with no space inside, so
        /// GetName would return sqlpluscompatibility for it rather than compatibility.
        /// </summary>
        internal const string SET_SQLPLUSCOMPATIBILITY = "SET SQLPLUSCOMPATIBILITY";
        internal const string SET_SQLPREFIX = "SET SQLPREFIX";
        internal const string SET_SQLPROMPT = "SET SQLPROMPT";
        internal const string SET_SQLTERMINATOR = "SET SQLTERMINATOR";
        internal const string SET_SUFFIX = "SET SUFFIX";
        internal const string SET_TAB = "SET TAB";
        internal const string SET_TERMOUT = "SET TERMOUT";
        internal const string SET_TIME = "SET TIME";
        internal const string SET_TIMING = "SET TIMING";
        internal const string SET_TRIMOUT = "SET TRIMOUT";
        internal const string SET_TRIMSPOOL = "SET TRIMSPOOL";
        internal const string SET_UNDERLINE = "SET UNDERLINE";
        internal const string SET_VERIFY = "SET VERIFY";
        internal const string SET_WRAP = "SET WRAP";
        internal const string SET_XMLOPTIMIZATIONCHECK = "SET XMLOPTIMIZATIONCHECK";
        /// <summary>
        /// The four XQUERY sub-option values hold three words each, and GetName looks only at the
        /// word after SET, so it would return xquery for each of them and for SET_XQUERY alike;
        /// that name alone cannot tell them apart.
        /// </summary>
        internal const string SET_XQUERY_BASEURI = "SET XQUERY BASEURI";
        internal const string SET_XQUERY_ORDERING = "SET XQUERY ORDERING";
        internal const string SET_XQUERY_NODE = "SET XQUERY NODE";
        internal const string SET_XQUERY_CONTEXT = "SET XQUERY CONTEXT";
        /// <summary>
        /// The bare XQUERY value is a prefix of the four sub-option values above it, so any
        /// matching by prefix has to test those longer values first.
        /// </summary>
        internal const string SET_XQUERY = "SET XQUERY";
        internal const string SET_FULLCOLNAME = "SET FULLCOLNAME";
        internal const string SET_LOBPREFETCH = "SET LOBPREFETCH";
        internal const string SET_ROWLIMIT = "SET ROWLIMIT";
        internal const string SET_ROWPREFETCH = "SET ROWPREFETCH";
        internal const string SET_STATEMENTCACHE = "SET STATEMENTCACHE";
        internal const string SET_HISTORY = "SET HISTORY";
    }
}
