/*
 * Holds usage text for each SET option as string constants in SQL*Plus grammar notation. A bracket
 * right after some letters, as in APPI[NFO], marks an optional tail, so the letters before it are
 * the shortest spelling; a bracketed group that stands alone is an optional clause, and braces
 * hold choices split by a vertical bar. Lowercase words such as n, c, text and file_name stand for
 * a value the user supplies. No member of this class parses these strings.
 */
namespace Oracle.VsDevTools.ManagedSqlPlus
{
    /// <summary>
    /// This class has the syntax for the SQL*Plus command and it's options defined as constants.
    /// </summary>
    internal class OracleSQLPlusCommandSyntax
    {
        internal const string SET_APPINFO_SYNTAX = "SET APPI[NFO] {ON | OFF | text}";

        /// <summary>
        /// A number listed first among the choices, as 15 here, reads as the default, while n
        /// stands for any other whole number the user may give.
        /// </summary>
        internal const string SET_ARRAYSIZE_SYNTAX = "SET ARRAY[SIZE] {15 | n}";

        internal const string SET_AUTOCOMMIT_SYNTAX = "SET AUTO[COMMIT] {ON | OFF | IMM[EDIATE] | n}";

        internal const string SET_AUTOPRINT_SYNTAX = "SET AUTOP[RINT] {ON | OFF}";

        internal const string SET_AUTORECOVERY_SYNTAX = "SET AUTORECOVERY [ON | OFF]";

        /// <summary>
        /// Trailing groups such as [EXP[LAIN]] nest an abbreviation inside an optional clause; each
        /// outer pair of brackets marks one clause that may be left out, so either, both or neither
        /// of EXPLAIN and STATISTICS may follow.
        /// </summary>
        internal const string SET_AUTOTRACE_SYNTAX = "SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]";

        internal const string SET_BLOCKTERMINATOR_SYNTAX = "SET BLO[CKTERMINATOR] { ON | OFF |c}";

        /// <summary>
        /// Here c stands for a single character; the extra spaces inside the braces belong to the
        /// literal and are kept exactly as written.
        /// </summary>
        internal const string SET_CMDSEP_SYNTAX = "SET CMDS[EP] {   ON | OFF |c}";

        internal const string SET_COLINVISIBLE_SYNTAX = "SET COLINV[ISIBLE] {ON | OFF}";

        internal const string SET_COLSEP_SYNTAX = "SET COLSEP {text}";

        internal const string SET_COLJSON_SYNTAX = "SET COLJSON {ON | OFF}";

        internal const string SET_COMPATIBILITY_SYNTAX = "SET COM[PATIBILITY] {V7|V8|NATIVE}";

        internal const string SET_CONCAT_SYNTAX = "SET CON[CAT] {  ON | OFF | c }";

        internal const string SET_COPYCOMMIT_SYNTAX = "SET COPYC[OMMIT] {0 | n}";

        internal const string SET_COPYTYPECHECK_SYNTAX = "SET COPYTYPECHECK {ON | OFF}";

        internal const string SET_DEFINE_SYNTAX = "SET DEF[INE] {  ON | OFF | c }";

        /// <summary>
        /// DESCRIBE takes three independent optional clauses, each a keyword followed by its own
        /// choice group, so one command line may carry any mix of DEPTH, LINENUM and INDENT.
        /// </summary>
        internal const string SET_DESCRIBE_SYNTAX = "SET DESC[RIBE] [DEPTH {ALL| n }] [LIN[ENUM] {ON | OFF}] [IND[ENT] {ON | OFF}]";

        internal const string SET_ECHO_SYNTAX = "SET ECHO {ON | OFF}";

        internal const string SET_EDITFILE_SYNTAX = "SET EDITF[ILE] file_name[.ext]";

        internal const string SET_EMBEDDED_SYNTAX = "SET EMB[EDDED] {ON | OFF}";

        internal const string SET_ERRORLOGGING_SYNTAX = "SET ERRORL[OGGING] {ON | OFF} [TABLE {databaseobject}] [TRUNCATE] [IDENTIFIER {text}]";

        internal const string SET_ESCAPE_SYNTAX = "SET ESC[APE] { ON | OFF | c}";

        /// <summary>
        /// ESCCHAR lists its allowed characters literally rather than through a placeholder, so
        /// only those three characters or OFF fit this pattern.
        /// </summary>
        internal const string SET_ESCCHAR_SYNTAX = "SET ESCCH[AR] {@ | ? | % | OFF}";

        internal const string SET_EXITCOMMIT_SYNTAX = "SET EXITC[OMMIT] {ON | OFF}";

        internal const string SET_FEEDBACK_SYNTAX = "SET FEED[BACK] {  ON | OFF | n}";

        internal const string SET_FLAGGER_SYNTAX = "SET FLAGGER {OFF | ENTRY | INTERMED[IATE] | FULL}";

        internal const string SET_FLUSH_SYNTAX = "SET FLU[SH] {ON | OFF}";

        internal const string SET_HEADING_SYNTAX = "SET HEA[DING] {ON | OFF}";

        internal const string SET_HEADSEP_SYNTAX = "SET HEADS[EP] {  ON | OFF | c }";

        internal const string SET_INSTANCE_SYNTAX = "SET INSTANCE [text]";

        internal const string SET_LINESIZE_SYNTAX = "SET LIN[ESIZE] {80 | n}";

        internal const string SET_LOBOFFSET_SYNTAX = "SET LOBOF[FSET] {1 | n}";

        internal const string SET_LOGSOURCE_SYNTAX = "SET LOGSOURCE [pathname]";

        internal const string SET_LONG_SYNTAX = "SET LONG {80 | n}";

        internal const string SET_LONGCHUNKSIZE_SYNTAX = "SET LONGC[HUNKSIZE] {80 | n}";

        internal const string SET_MARKUP_SYNTAX = "SET MARK[UP] HTML [ON | OFF] [HEAD {text}] [BODY {text}] [TABLE {text}] [ENTMAP {ON | OFF}] [SPO[OL] {ON | OFF}] [PRE[FORMAT] {ON | OFF}]";

        /// <summary>
        /// NEWPAGE puts a default number, a number placeholder and the keyword NONE into a single
        /// choice group.
        /// </summary>
        internal const string SET_NEWPAGE_SYNTAX = "SET NEWP[AGE] {1 | n | NONE}";

        internal const string SET_NULL_SYNTAX = "SET NULL [text]";

        internal const string SET_NUMFORMAT_SYNTAX = "SET NUMF[ORMAT] format";

        internal const string SET_NUMWIDTH_SYNTAX = "SET NUM[WIDTH] {10 | n}";

        internal const string SET_PAGESIZE_SYNTAX = "SET PAGES[IZE] {14 | n}";

        internal const string SET_PAUSE_SYNTAX = "SET PAU[SE] {ON | OFF | text}";

        internal const string SET_RECSEP_SYNTAX = "SET RECSEP {WR[APPED] | EA[CH] | OFF}";

        internal const string SET_RECSEPCHAR_SYNTAX = "SET RECSEPCHAR {c}";

        internal const string SET_SECUREDCOL_SYNTAX = "SET SECUREDCOL {OFF | ON} [UNAUTH[ORIZED] text] [UNK[NOWN] text]";

        /// <summary>
        /// WOR[D_WRAPPED] shows that the brackets may cut a keyword at any point, here after WOR,
        /// even where that falls before an underscore.
        /// </summary>
        internal const string SET_SERVEROUTPUT_SYNTAX = "SET SERVEROUT[PUT] {ON | OFF} [SIZE {UNL[IMITED]| n  }] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED]}]";

        internal const string SET_SHIFTINOUT_SYNTAX = "SET SHIFT[INOUT] {VIS[IBLE] | INV[ISIBLE]}";

        internal const string SET_SHOWMODE_SYNTAX = "SET SHOW[MODE] {ON | OFF | BEFORE | AFTER | BOTH}";

        internal const string SET_SQLBLANKLINES_SYNTAX = "SET SQLBL[ANKLINES] {ON | OFF}";

        internal const string SET_SQLCASE_SYNTAX = "SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}";

        internal const string SET_SQLCONTINUE_SYNTAX = "SET SQLCO[NTINUE] {> | text}";

        internal const string SET_SQLNUMBER_SYNTAX = "SET SQLN[UMBER] {ON | OFF}";

        internal const string SET_SQLPLUSCOMPATIBILITY_SYNTAX = "SET SQLPLUSCOMPAT[IBILITY] {text}";

        internal const string SET_SQLPREFIX_SYNTAX = "SET SQLPRE[FIX] {# | c}";

        /// <summary>
        /// The first choice, SQL&gt;, is literal prompt text rather than a keyword; it sits in the
        /// default slot ahead of the text placeholder.
        /// </summary>
        internal const string SET_SQLPROMPT_SYNTAX = "SET SQLP[ROMPT] {SQL> | text}";

        internal const string SET_SQLTERMINATOR_SYNTAX = "SET SQLT[ERMINATOR] { ON | OFF|   c }";

        internal const string SET_SUFFIX_SYNTAX = "SET SUF[FIX] {SQL | text}";

        internal const string SET_TAB_SYNTAX = "SET TAB {ON | OFF}";

        internal const string SET_TERMOUT_SYNTAX = "SET TERM[OUT] {ON | OFF}";

        internal const string SET_TIME_SYNTAX = "SET TI[ME] {ON | OFF}";

        internal const string SET_TIMING_SYNTAX = "SET TIMI[NG] {ON | OFF}";

        internal const string SET_TRIMOUT_SYNTAX = "SET TRIM[OUT] {ON | OFF}";

        internal const string SET_TRIMSPOOL_SYNTAX = "SET TRIMS[POOL] {ON | OFF}";

        internal const string SET_UNDERLINE_SYNTAX = "SET UND[ERLINE] {- | c | ON | OFF}";

        internal const string SET_VERIFY_SYNTAX = "SET VER[IFY] {ON | OFF}";

        internal const string SET_WRAP_SYNTAX = "SET WRA[P] {ON | OFF}";

        internal const string SET_XMLOPTIMIZATIONCHECK_SYNTAX = "SET XMLOPT[IMIZATIONCHECK] {ON|OFF}";

        internal const string SET_XQUERY_BASEURI_SYNTAX = "SET XQUERY BASEURI {text}";

        /// <summary>
        /// Each of the four XQUERY sub-option strings here pairs with one of the XQUERY constants
        /// in OracleSQLPlusCommandName.
        /// </summary>
        internal const string SET_XQUERY_ORDERING_SYNTAX = "SET XQUERY ORDERING {UNORDERED | ORDERED | DEFAULT}";

        internal const string SET_XQUERY_NODE_SYNTAX = "SET XQUERY NODE {BYVALUE | BYREFERENCE | DEFAULT}";

        internal const string SET_XQUERY_CONTEXT_SYNTAX = "SET XQUERY CONTEXT {text}";

        /// <summary>
        /// The combined XQUERY form lists the four sub-options as separate optional clauses, each
        /// matching one of the single sub-option strings just above.
        /// </summary>
        internal const string SET_XQUERY_SYNTAX = "SET XQUERY [CONTEXT {text}] [NODE {BYVALUE | BYREFERENCE | DEFAULT}]  [ORDERING {UNORDERED | ORDERED | DEFAULT}] [BASEURI {text}]";

        /// <summary>
        /// The five strings from FULLCOLNAME to STATEMENTCACHE show only {text} as their argument,
        /// with two spaces before the brace, and carry no abbreviation brackets.
        /// </summary>
        internal const string SET_FULLCOLNAME_SYNTAX = "SET FULLCOLNAME  {text}";

        internal const string SET_LOBPREFETCH_SYNTAX = "SET LOBPREFETCH  {text}";

        internal const string SET_ROWLIMIT_SYNTAX = "SET ROWLIMIT  {text}";

        internal const string SET_ROWPREFETCH_SYNTAX = "SET ROWPREFETCH  {text}";

        internal const string SET_STATEMENTCACHE_SYNTAX = "SET STATEMENTCACHE  {text}";

        internal const string SET_COMPOSITE_SYNTAX = "SET ECHO  {text}";

        /// <summary>
        /// HISTORY keeps an abbreviation bracket, so HIST is the shortest spelling this string
        /// shows, while its argument is the general {text} placeholder.
        /// </summary>
        internal const string SET_HISTORY_SYNTAX = "SET HIST[ORY]  {text}";

        /// <summary>
        /// SCAN has no abbreviation brackets, so the full keyword is the only spelling this string
        /// shows, followed by a choice between ON and OFF.
        /// </summary>
        internal const string SET_SCAN_SYNTAX = "SET SCAN {ON|OFF}";
    }
}
