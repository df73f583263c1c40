/*
 * Reads SET-command syntax strings into option descriptions and matches command lines against
 * them. The static constructor fills two tables once: a registry from statement subtypes to
 * command prototypes, and a syntax table keyed by normalized command names. GetCommandDescription
 * looks up a SET entry, builds a regex for the command words, and scans the rest of the syntax one
 * character at a time into options and their possible values. PopulateAdditionalDetails then sorts
 * and flags those values. Parse offers the remaining text to every unmatched option through
 * GetOptionResult, and Validate and RaiseError turn missing values into exceptions.
 */
using Oracle.VsDevTools.ManagedSqlPlus.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Oracle.VsDevTools.ManagedSqlPlus {
    /// <summary>
    /// Helper for parsing all SQL*Plus commands
    /// </summary>
    internal class OracleSQLPlusCommandParser {
        /// <summary>
        /// Table of every known command syntax. The empty dictionary assigned here is replaced when
        /// the static constructor runs. The new dictionary holds the SET entries (keys such as "SET
        /// ECHO") plus other commands keyed by their abbreviable spelling (keys such as
        /// "DESC[RIBE]"). It holds the same container objects as setCommandsSyntaxDictionary, so a
        /// Category written through one table is visible through the other.
        /// </summary>
        public static Dictionary<string, OracleSQLPlusCommandContainer> AllSyntaxStore { get; private set; } = new Dictionary<string, OracleSQLPlusCommandContainer>();

        /// <summary>
        /// Holds only SET entries, keyed by upper-case words joined by single spaces.
        /// GetCommandDescription reads only this table, so a command found only in AllSyntaxStore
        /// cannot be described.
        /// </summary>
        private static Dictionary<string, OracleSQLPlusCommandContainer> setCommandsSyntaxDictionary;
        /// <summary>
        /// Registry of one prototype command per statement subtype.
        /// OracleSQLPlusCommandInstanceProvider explains how a lookup hands out a fresh copy
        /// instead of the prototype.
        /// </summary>
        private static OracleSQLPlusCommandInstanceProvider commandStore;

        /// <summary>
        /// Bracket markers. GetType treats a token that contains both markers as a word with an
        /// optional abbreviated tail, and GetOptionResult strips them to report the full word.
        /// </summary>
        internal const string OPEN_SQUARE_BRACKET = "[";
        internal const string CLOSE_SQUARE_BRACKET = "]";
        internal const string PIPE = "|";

        /// <summary>
        /// Placeholder words that GetType recognizes in syntax values, ignoring case. text gives
        /// TEXT, n gives INTEGER (as does any literal integer such as 80), c gives CHAR, and
        /// databaseobject gives DATABASE_OBJECT_NAME.
        /// </summary>
        internal const string text = "text";
        internal const string n = "n";
        internal const string c = "c";
        internal const string databaseobject = "databaseobject";

        /// <summary>
        /// Runs once, before the first use of any static member or the first instance. An exception
        /// here, such as a repeated key passed to Dictionary.Add, makes every later access to the
        /// type throw TypeInitializationException.
        /// </summary>
        static OracleSQLPlusCommandParser() {

            InitializeCommandList();
            InitializeSyntaxList();
        }
        /// <summary>
        /// The setter is static, so assigning it replaces the registry for every caller at once.
        /// </summary>
        internal static OracleSQLPlusCommandInstanceProvider CommandStore {
            get { return commandStore; }
            set { commandStore = value; }
        }

        /// <summary>
        /// Registers one prototype per subtype. Dictionary.Add throws ArgumentException on a
        /// repeated key, so each subtype may appear only once in this list, though several subtypes
        /// may share one command type.
        /// </summary>
        private static void InitializeCommandList() {
            commandStore = new OracleSQLPlusCommandInstanceProvider();
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_AT, new OracleSQLPlusAtCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_DESCRIBE, new OracleSQLPlusDescribeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_ACCEPT, new OracleSQLPlusAcceptCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_DEFINE, new OracleSQLPlusDefineCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_UNDEFINE, new OracleSQLPlusUndefineCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_ATNESTED, new OracleSQLPlusDoubleAtCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SLASH, new OracleSQLPlusSlashCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_VARIABLE, new OracleSQLPlusVariableCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_PRINT, new OracleSQLPlusPrintCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_CONNECT, new OracleSQLPlusConnectCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_DISCONNECT, new OracleSQLPlusDisconnectCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_AUTOCOMMIT, new OracleSQLPlusSetAutocommitCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SERVEROUTPUT, new OracleSQLPlusSetServerOutputCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET, new OracleSQLPlusSetCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_DEFINE, new OracleSQLPlusSetDefineCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SPOOL, new OracleSQLPlusSpoolCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_START, new OracleSQLPlusStartCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_WHENEVER, new OracleSQLPlusWheneverCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_EXIT, new OracleSQLPlusExitCommand());
            // QUIT is registered with the same command type as EXIT, so lookups for either subtype
            // produce OracleSQLPlusExitCommand instances.
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_QUIT, new OracleSQLPlusExitCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_LINESIZE, new OracleSQLPlusSetLineSizeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_EXECUTE, new OracleSQLPlusExecuteCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_TIMING, new OracleSQLPlusSetTimingCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_AUTOTRACE, new OracleSQLPlusSetAutotraceCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_ESCAPE, new OracleSQLPlusSetEscapeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_ECHO, new OracleSQLPlusSetEchoCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_WRAP, new OracleSQLPlusSetWrapCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK, new OracleSQLPlusSetFeedbackCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_APPEND, new OracleSQLPlusAppendCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_NULL, new OracleSQLPlusSetNULLCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SHOW, new OracleSQLPlusShowCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS, new OracleSQLPlusRemarkCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_RUN, new OracleSQLPlusRunCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_LIST, new OracleSQLPlusListCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_LONG, new OracleSQLPlusSetLongCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_LOBOFFSET, new OracleSQLPlusSetLOBOffsetCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_PROMPT, new OracleSQLPlusPromptCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_EXITC, new OracleSQLPlusSetExitcommitCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_VERIFY, new OracleSQLPlusSetVerifyCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_TIME, new OracleSQLPlusSetTimeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_TERM, new OracleSQLPlusSetTermoutCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_COLSEP, new OracleSQLPlusSetColSepCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_CLEAR, new OracleSQLPlusClearCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_PWORD, new OracleSQLPlusPCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLPROMPT, new OracleSQLPlusSetSQLPromptCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_HEADING, new OracleSQLPlusSetHeadingCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_ARRAYSIZE, new OracleSQLPlusSetArraySizeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_AUTOPRINT, new OracleSQLPlusSetAutoPrintCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_INPUT, new OracleSQLPlusInputCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_RECSEPCHAR, new OracleSQLPlusSetRecsepcharCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_RECSEP, new OracleSQLPlusSetRecsepCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_ARCHIVE, new OracleSQLPlusArchiveLogCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_APPINFO, new OracleSQLPlusSetAppInfoCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_XQUERY, new OracleSQLPlusSetXQueryCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_XQUERY, new OracleSQLPlusXQueryCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR, new OracleSQLPlusBlockTerminator());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLCASE, new OracleSQLPlusSetSQLCaseCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SHOWMODE, new OracleSQLPlusSetShowModeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLBLANKLINES, new OracleSQLPlusSetSQLBlanklinesCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_FLAGGER, new OracleSQLPlusSetFlaggerCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SUFFIX, new OracleSQLPlusSetSuffixCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_COLINVISIBLE, new OracleSQLPlusSetColInvisibleCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_XMLOPTIMIZATIONCHECK, new OracleSQLPlusSetXMLOptimizationCheckCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_ESCCHAR, new OracleSQLPlusSetEscCharCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLTERMINATOR, new OracleSQLPlusSetSQLTerminatorCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_BLOCKTERMINATOR, new OracleSQLPlusSetBlockTerminatorCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_DEL_PLUS, new OracleSQLPlusDelCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SAVE, new OracleSQLPlusSaveCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_STORE, new OracleSQLPlusStoreCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_CONCAT, new OracleSQLPlusSetConcatCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_ERRORLOGGING, new OracleSQLPlusSetErrorLoggingCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_DESCRIBE, new OracleSQLPlusSetDescribeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLNUMBER, new OracleSQLPlusSetSQLNumberCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_CHANGE, new OracleSQLPlusChangeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_MARKUP, new OracleSQLPlusSetMarkupCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_TRIMS, new OracleSQLPlusSetTrimSpoolCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_TRIM, new OracleSQLPlusSetTrimOutCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_UNDERLINE, new OracleSQLPlusSetUnderlineCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_INSTANCE, new OracleSQLPlusSetInstanceCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_BREAK, new OracleSQLPlusBreakCommand());
            // These two character subtypes reuse the list and slash command types already
            // registered for G_S_LIST and G_S_SLASH. The provider still creates a separate
            // instance on every lookup.
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SQLTERMINATOR_CHAR, new OracleSQLPlusListCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_BLOCKTERMINATOR_CHAR, new OracleSQLPlusSlashCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_COMPUTE, new OracleSQLPlusComputeCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_SQLPREFIX, new OracleSQLPlusSetSQLPrefixCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_CMDSEP, new OracleSQLPlusSetCmdsepCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_TIMING, new OracleSQLPlusTimingCommand());
            commandStore.Add(OracleSQLPlusStmtSubType.G_S_SET_HEADINGSEP, new OracleSQLPlusSetHeadSepCommand());
        }

        /// <summary>
        /// Builds both syntax tables. The syntax strings follow a small grammar that
        /// GetCommandDescription parses. Braces hold alternatives separated by |. Square brackets
        /// mark either an optional group or the optional tail of an abbreviable word such as
        /// AUTO[COMMIT]. The lowercase words text, n, c and databaseobject name a value type. A
        /// second string, where present, reads as the usage message for that command.
        /// </summary>
        private static void InitializeSyntaxList() {
            // Keys take the form ProcessCommandName produces from user input: full upper-case
            // words separated by one space.
            setCommandsSyntaxDictionary = new Dictionary<string, OracleSQLPlusCommandContainer>();
            // The brace group mixes fixed words with the text placeholder. After sorting, ON or
            // OFF can match a token, and so can any other token through the text value.
            setCommandsSyntaxDictionary["SET APPINFO"] = new OracleSQLPlusCommandContainer("SET APPI[NFO] {ON | OFF | text}", "Usage: SET APPI[NFO]{ON | OFF | text}", true);
            // "{15 | n}" becomes one mandatory option whose values 15 and n are both INTEGER.
            setCommandsSyntaxDictionary["SET ARRAYSIZE"] = new OracleSQLPlusCommandContainer("SET ARRAY[SIZE] {15 | n}", "Usage: arraysize option out of range (1 through 5000)", false);
            setCommandsSyntaxDictionary["SET AUTOCOMMIT"] = new OracleSQLPlusCommandContainer("SET AUTO[COMMIT] {ON | OFF | IMM[EDIATE] | n}", "Usage: SET AUTO[COMMIT] {OFF | ON | IMM[EDIATE] | n}", true);
            setCommandsSyntaxDictionary["SET AUTOPRINT"] = new OracleSQLPlusCommandContainer("SET AUTOP[RINT] {ON | OFF}", "Usage: SET AUTOP[RINT] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET AUTORECOVERY"] = new OracleSQLPlusCommandContainer("SET AUTORECOVERY [ON | OFF]", false);
            setCommandsSyntaxDictionary["SET AUTOTRACE"] = new OracleSQLPlusCommandContainer("SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]", "Usage: SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]", true);
            setCommandsSyntaxDictionary["SET BLOCKTERMINATOR"] = new OracleSQLPlusCommandContainer("SET BLO[CKTERMINATOR] { ON | OFF |c}", "Usage: SET BLO[CKTERMINATOR] {. | c | ON | OFF}", true);
            // Extra spaces inside a brace group are kept in each collected value and only trimmed
            // when the value is typed or compared, so they do not change the result.
            setCommandsSyntaxDictionary["SET CMDSEP"] = new OracleSQLPlusCommandContainer("SET CMDS[EP] {   ON | OFF |c}", true);
            setCommandsSyntaxDictionary["SET COLINVISIBLE"] = new OracleSQLPlusCommandContainer("SET COLINV[ISIBLE] {ON | OFF}", "Usage: SET COLINVI[SIBLE] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET COLJSON"] = new OracleSQLPlusCommandContainer("SET COLJSON {ON | OFF}", false);
            setCommandsSyntaxDictionary["SET COLSEP"] = new OracleSQLPlusCommandContainer("SET COLSEP {text}", "Usage: SET COLSEP { \" \" | text}", true);
            setCommandsSyntaxDictionary["SET COMPATIBILITY"] = new OracleSQLPlusCommandContainer("SET COM[PATIBILITY] {V7|V8|NATIVE}", false);
            setCommandsSyntaxDictionary["SET CONCAT"] = new OracleSQLPlusCommandContainer("SET CON[CAT] {  ON | OFF | c }", "Usage: SET CON[CAT] {. | c | ON | OFF}", true);
            setCommandsSyntaxDictionary["SET COPYCOMMIT"] = new OracleSQLPlusCommandContainer("SET COPYC[OMMIT] {0 | n}", "Usage: SET COPYC[OMMIT] {0 | n}", true);
            setCommandsSyntaxDictionary["SET COPYTYPECHECK"] = new OracleSQLPlusCommandContainer("SET COPYTYPECHECK {ON | OFF}", "SET COPYTYPECHECK {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET DEFINE"] = new OracleSQLPlusCommandContainer("SET DEF[INE] {  ON | OFF | c }", "Usage: SET DEF[INE] {& | c | ON | OFF}", true);
            // Each bracket group that starts with a word followed by a brace group becomes a label
            // option: here DEPTH, LIN[ENUM] and IND[ENT]. Each is optional as a whole, but needs
            // its argument once its label appears.
            setCommandsSyntaxDictionary["SET DESCRIBE"] = new OracleSQLPlusCommandContainer("SET DESC[RIBE] [DEPTH {ALL| n }] [LIN[ENUM] {ON | OFF}] [IND[ENT] {ON | OFF}]", "Usage: SET DESCRIBE [DEPTH {1|n|ALL}] [LINENUM {ON|OFF}] [INDENT {ON|OFF}]", true);
            setCommandsSyntaxDictionary["SET ECHO"] = new OracleSQLPlusCommandContainer("SET ECHO {ON | OFF}", "Usage: SET ECHO {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET EDITFILE"] = new OracleSQLPlusCommandContainer("SET EDITF[ILE] file_name[.ext]", false);
            setCommandsSyntaxDictionary["SET EMBEDDED"] = new OracleSQLPlusCommandContainer("SET EMB[EDDED] {ON | OFF}", false);
            // Parses into four options by index. Index 0 is the mandatory ON/OFF choice, index 1
            // the TABLE label with a databaseobject value, index 2 the optional single word
            // TRUNCATE, and index 3 the IDENTIFIER label with a text value.
            // PopulateAdditionalDetails addresses indices 1 and 3 directly, so this string's group
            // order must stay as it is.
            setCommandsSyntaxDictionary["SET ERRORLOGGING"] = new OracleSQLPlusCommandContainer("SET ERRORL[OGGING] {ON | OFF} [TABLE {databaseobject}] [TRUNCATE] [IDENTIFIER {text}]", "Usage: SET ERRORL[OGGING] {ON | OFF} [TABLE [schema.]tablename] [TRUNCATE] [IDENTIFIER identifier]", true);
            setCommandsSyntaxDictionary["SET ESCAPE"] = new OracleSQLPlusCommandContainer("SET ESC[APE] { ON | OFF | c}", "Usage: SET ESC[APE] {\\ | c | ON | OFF}", true);
            setCommandsSyntaxDictionary["SET ESCCHAR"] = new OracleSQLPlusCommandContainer("SET ESCCH[AR] {@ | ? | % | OFF}", "Usage: SET ESCCHAR [OFF | @ | ? | % ]", true);
            setCommandsSyntaxDictionary["SET EXITCOMMIT"] = new OracleSQLPlusCommandContainer("SET EXITC[OMMIT] {ON | OFF}", "Usage: SET EXITC[OMMIT] {ON | OFF}", true);
            // "{  ON | OFF | n}" becomes one mandatory option with values ON and OFF (FIXED) and n
            // (INTEGER). ON becomes its DefaultValue because it comes before the first |.
            setCommandsSyntaxDictionary["SET FEEDBACK"] = new OracleSQLPlusCommandContainer("SET FEED[BACK] {  ON | OFF | n}", "Usage: SET FEED[BACK] {6 | n | ON | OFF}", true);
            setCommandsSyntaxDictionary["SET FLAGGER"] = new OracleSQLPlusCommandContainer("SET FLAGGER {OFF | ENTRY | INTERMED[IATE] | FULL}", "Usage: SET FLAGGER { OFF | ENTRY | INTERMEDIATE | FULL }", true);
            setCommandsSyntaxDictionary["SET FLUSH"] = new OracleSQLPlusCommandContainer("SET FLU[SH] {ON | OFF}", false);
            setCommandsSyntaxDictionary["SET FULLCOLNAME"] = new OracleSQLPlusCommandContainer("SET FULLCOLNAME  {text}", false);
            setCommandsSyntaxDictionary["SET HEADING"] = new OracleSQLPlusCommandContainer("SET HEA[DING] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET HEADSEP"] = new OracleSQLPlusCommandContainer("SET HEADS[EP] {  ON | OFF | c }", true);
            setCommandsSyntaxDictionary["SET HISTORY"] = new OracleSQLPlusCommandContainer("SET HIST[ORY]  {text}", false);
            setCommandsSyntaxDictionary["SET INSTANCE"] = new OracleSQLPlusCommandContainer("SET INSTANCE [text]", "Usage: SET INSTANCE [instance_path | LOCAL]", true);
            setCommandsSyntaxDictionary["SET LINESIZE"] = new OracleSQLPlusCommandContainer("SET LIN[ESIZE] {80 | n}", "Usage: SET LIN[ESIZE] n", true);
            setCommandsSyntaxDictionary["SET LOBOFFSET"] = new OracleSQLPlusCommandContainer("SET LOBOF[FSET] {1 | n}", "Usage: SET LOBOF[FSET] {1 | n}", true);
            setCommandsSyntaxDictionary["SET LOBPREFETCH"] = new OracleSQLPlusCommandContainer("SET LOBPREFETCH  {text}", false);
            setCommandsSyntaxDictionary["SET LOGSOURCE"] = new OracleSQLPlusCommandContainer("SET LOGSOURCE [pathname]", false);
            setCommandsSyntaxDictionary["SET LONGCHUNKSIZE"] = new OracleSQLPlusCommandContainer("SET LONGC[HUNKSIZE] {80 | n}", false);
            setCommandsSyntaxDictionary["SET LONG"] = new OracleSQLPlusCommandContainer("SET LONG {80 | n}", "Usage:  LONG {80|n}", true);
            // HTML is outside any group and is followed by a space, so the scanner turns it into a
            // mandatory option with the single fixed value HTML. The bracket groups after it
            // become optional or label options.
            setCommandsSyntaxDictionary["SET MARKUP"] = new OracleSQLPlusCommandContainer("SET MARK[UP] HTML [ON | OFF] [HEAD {text}] [BODY {text}] [TABLE {text}] [ENTMAP {ON | OFF}] [SPO[OL] {ON | OFF}] [PRE[FORMAT] {ON | OFF}]", "Usage: SET MARKUP HTML [ON|OFF] [HEAD text] [BODY text]\r\n [TABLE text] [ENTMAP {ON|OFF}] [SPOOL {ON|OFF}] [PRE[FORMAT] {ON|OFF}]", false);
            setCommandsSyntaxDictionary["SET NEWPAGE"] = new OracleSQLPlusCommandContainer("SET NEWP[AGE] {1 | n | NONE}", false);
            setCommandsSyntaxDictionary["SET NULL"] = new OracleSQLPlusCommandContainer("SET NULL [text]", "Usage: SET NULL text", true);
            setCommandsSyntaxDictionary["SET NUMFORMAT"] = new OracleSQLPlusCommandContainer("SET NUMF[ORMAT] format", false);
            setCommandsSyntaxDictionary["SET NUMWIDTH"] = new OracleSQLPlusCommandContainer("SET NUM[WIDTH] {10 | n}", "Usage: SET NUM[WIDTH] {10 | n}", false);
            setCommandsSyntaxDictionary["SET PAGESIZE"] = new OracleSQLPlusCommandContainer("SET PAGES[IZE] {14 | n}", "Usage: SET PAGES[IZE] {14 | n}", false);
            setCommandsSyntaxDictionary["SET PAUSE"] = new OracleSQLPlusCommandContainer("SET PAU[SE] {ON | OFF | text}", false);
            setCommandsSyntaxDictionary["SET RECSEPCHAR"] = new OracleSQLPlusCommandContainer("SET RECSEPCHAR {c}", "Usage: SET RECSEPCHAR { | c}", false);
            setCommandsSyntaxDictionary["SET RECSEP"] = new OracleSQLPlusCommandContainer("SET RECSEP {WR[APPED] | EA[CH] | OFF}", "Usage: SET RECSEP {WR[APPED] | EA[CH] | OFF}", false);
            setCommandsSyntaxDictionary["SET ROWLIMIT"] = new OracleSQLPlusCommandContainer("SET ROWLIMIT  {text}", false);
            setCommandsSyntaxDictionary["SET ROWPREFETCH"] = new OracleSQLPlusCommandContainer("SET ROWPREFETCH  {text}", false);
            setCommandsSyntaxDictionary["SET SECUREDCOL"] = new OracleSQLPlusCommandContainer("SET SECUREDCOL {OFF | ON} [UNAUTH[ORIZED] text] [UNK[NOWN] text]", false);
            // Yields three options: a mandatory ON/OFF choice, a SIZE label option whose argument
            // is UNL[IMITED] or an integer, and a FOR[MAT] label option with three abbreviable
            // words. The label is matched through GenerateShortCutRegex, the same way the words
            // are.
            setCommandsSyntaxDictionary["SET SERVEROUTPUT"] = new OracleSQLPlusCommandContainer("SET SERVEROUT[PUT] {ON | OFF} [SIZE {UNL[IMITED]| n  }] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED]}]", "Usage: SET SERVEROUTPUT {ON | OFF} [SIZE {n | UNL[IMITED]} ] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED] } ]", true);
            setCommandsSyntaxDictionary["SET SHIFTINOUT"] = new OracleSQLPlusCommandContainer("SET SHIFT[INOUT] {VIS[IBLE] | INV[ISIBLE]}", false);
            setCommandsSyntaxDictionary["SET SHOWMODE"] = new OracleSQLPlusCommandContainer("SET SHOW[MODE] {ON | OFF | BEFORE | AFTER | BOTH}", "Usage: SET SHOW[MODE] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET SQLBLANKLINES"] = new OracleSQLPlusCommandContainer("SET SQLBL[ANKLINES] {ON | OFF}", "Usage: SET SQLBL[ANKLINES] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET SQLCASE"] = new OracleSQLPlusCommandContainer("SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}", "Usage: SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}", true);
            setCommandsSyntaxDictionary["SET SQLCONTINUE"] = new OracleSQLPlusCommandContainer("SET SQLCO[NTINUE] {> | text}", false);
            setCommandsSyntaxDictionary["SET SQLNUMBER"] = new OracleSQLPlusCommandContainer("SET SQLN[UMBER] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET SQLPLUSCOMPATIBILITY"] = new OracleSQLPlusCommandContainer("SET SQLPLUSCOMPAT[IBILITY] {text}", "Usage: SET SQLPLUSCOMPAT[IBILITY] version.release.[update]", false);
            setCommandsSyntaxDictionary["SET SQLPREFIX"] = new OracleSQLPlusCommandContainer("SET SQLPRE[FIX] {# | c}", false);
            setCommandsSyntaxDictionary["SET SQLPROMPT"] = new OracleSQLPlusCommandContainer("SET SQLP[ROMPT] {SQL> | text}", "Usage: SET SQLP[ROMPT] {SQL> | text}", false);
            setCommandsSyntaxDictionary["SET SQLTERMINATOR"] = new OracleSQLPlusCommandContainer("SET SQLT[ERMINATOR] { ON | OFF|   c }", "Usage: SET SQLT[ERMINATOR] {; | c | ON | OFF}", false);
            setCommandsSyntaxDictionary["SET STATEMENTCACHE"] = new OracleSQLPlusCommandContainer("SET STATEMENTCACHE  {text}", false);
            setCommandsSyntaxDictionary["SET SUFFIX"] = new OracleSQLPlusCommandContainer("SET SUF[FIX] {SQL | text}", "SET SUF[FIX] {SQL | text}", true);
            setCommandsSyntaxDictionary["SET TAB"] = new OracleSQLPlusCommandContainer("SET TAB {ON | OFF}", false);
            setCommandsSyntaxDictionary["SET TERMOUT"] = new OracleSQLPlusCommandContainer("SET TERM[OUT] {ON | OFF}", false);
            setCommandsSyntaxDictionary["SET TIME"] = new OracleSQLPlusCommandContainer("SET TI[ME] {ON | OFF}", "Usage: SET TI[ME] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET TIMING"] = new OracleSQLPlusCommandContainer("SET TIMI[NG] {ON | OFF}", "Usage: SET TIMI[NG] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET TRIMOUT"] = new OracleSQLPlusCommandContainer("SET TRIM[OUT] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET TRIMSPOOL"] = new OracleSQLPlusCommandContainer("SET TRIMS[POOL] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET UNDERLINE"] = new OracleSQLPlusCommandContainer("SET UND[ERLINE] {- | c | ON | OFF}", false);
            setCommandsSyntaxDictionary["SET VERIFY"] = new OracleSQLPlusCommandContainer("SET VER[IFY] {ON | OFF}", "Usage: SET VER[IFY] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET WRAP"] = new OracleSQLPlusCommandContainer("SET WRA[P] {ON | OFF}", "Usage: SET WRA[P] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET XMLOPTIMIZATIONCHECK"] = new OracleSQLPlusCommandContainer("SET XMLOPT[IMIZATIONCHECK] {ON|OFF}", "Usage: SET XMLOPT[IMIZATIONCHECK] {ON | OFF}", true);
            setCommandsSyntaxDictionary["SET XQUERY"] = new OracleSQLPlusCommandContainer("SET XQUERY [CONTEXT {text}] [NODE {BYVALUE | BYREFERENCE | DEFAULT}]  [ORDERING {UNORDERED | ORDERED | DEFAULT}] [BASEURI {text}]", "Usage: SET XQUERY {BASEURI text | CONTEXT text | NODE {BYVALUE | BYREFERENCE | DEFAULT} | ORDERING {UNORDERED | ORDERED | DEFAULT}}", true);
            // Three-word keys let GetCommandDescription describe a single XQUERY setting.
            // ProcessCommandName keeps all three words, so the command-word regex is built from
            // the first three syntax tokens.
            setCommandsSyntaxDictionary["SET XQUERY BASEURI"] = new OracleSQLPlusCommandContainer("SET XQUERY BASEURI {text}", true);
            setCommandsSyntaxDictionary["SET XQUERY CONTEXT"] = new OracleSQLPlusCommandContainer("SET XQUERY CONTEXT {text}", true);
            setCommandsSyntaxDictionary["SET XQUERY NODE"] = new OracleSQLPlusCommandContainer("SET XQUERY NODE {BYVALUE | BYREFERENCE | DEFAULT}", true);
            setCommandsSyntaxDictionary["SET XQUERY ORDERING"] = new OracleSQLPlusCommandContainer("SET XQUERY ORDERING {UNORDERED | ORDERED | DEFAULT}", true);



            // A fresh dictionary is filled and assigned to AllSyntaxStore only at the end, so the
            // property never exposes a partly filled table.
            Dictionary<string, OracleSQLPlusCommandContainer> retValue = new Dictionary<string, OracleSQLPlusCommandContainer>();

            foreach (KeyValuePair<string, OracleSQLPlusCommandContainer> currCommand in setCommandsSyntaxDictionary) {
                // Every SET entry is tagged with the G_S_SET category. Assigning a property
                // through KeyValuePair.Value compiles only because the container is a class, so
                // the same object in setCommandsSyntaxDictionary carries the new Category too.
                currCommand.Value.Category = OracleSQLPlusStmtSubType.G_S_SET;
                // Add throws on a repeated key instead of overwriting an entry. None of the extra
                // command keys below starts with "SET ", so they do not collide with the SET
                // entries.
                retValue.Add(currCommand.Key, currCommand.Value);
            }

            //Add the extra commands such as show/spool
            retValue.Add("ACC[EPT]", new OracleSQLPlusCommandContainer("ACC[EPT]", true));
            // The extra commands are keyed by the abbreviable spelling itself, for example
            // A[PPEND], not by the expanded word. A lookup for APPEND in AllSyntaxStore therefore
            // finds nothing.
            retValue.Add("A[PPEND]", new OracleSQLPlusCommandContainer("A[PPEND]", true));
            retValue.Add("ATTR[IBUTE]", new OracleSQLPlusCommandContainer("ATTR[IBUTE]", false));
            retValue.Add("ARCHIVE LOG", new OracleSQLPlusCommandContainer("ARCHIVE LOG", true));
            // Symbol commands such as @ and @@ are keyed by the symbol alone.
            retValue.Add("@", new OracleSQLPlusCommandContainer("@", true));
            retValue.Add("@@", new OracleSQLPlusCommandContainer("@@", true));
            retValue.Add("BRE[AK]", new OracleSQLPlusCommandContainer("BRE[AK]", false));
            retValue.Add("BTI[TLE]", new OracleSQLPlusCommandContainer("BTI[TLE]", false));
            retValue.Add("C[HANGE]", new OracleSQLPlusCommandContainer("C[HANGE]", true));
            retValue.Add("CL[EAR]", new OracleSQLPlusCommandContainer("CL[EAR]", true));
            retValue.Add("COMP[UTE]", new OracleSQLPlusCommandContainer("COMP[UTE]", false));
            retValue.Add("CONN[ECT]", new OracleSQLPlusCommandContainer("CONN[ECT]", true));
            retValue.Add("COL[UMN]", new OracleSQLPlusCommandContainer("COL[UMN]", false));
            retValue.Add("PAU[SE]", new OracleSQLPlusCommandContainer("PAU[SE]", false));
            retValue.Add("HIST[ORY]", new OracleSQLPlusCommandContainer("HIST[ORY]", false));
            retValue.Add("HO[ST]", new OracleSQLPlusCommandContainer("HO[ST]", false));
            retValue.Add("GET", new OracleSQLPlusCommandContainer("GET", false));
            retValue.Add("HELP", new OracleSQLPlusCommandContainer("HELP", false));
            retValue.Add("COPY", new OracleSQLPlusCommandContainer("COPY", true));
            retValue.Add("DEF[INE]", new OracleSQLPlusCommandContainer("DEF[INE]", true));
            retValue.Add("DEL", new OracleSQLPlusCommandContainer("DEL", true));
            retValue.Add("DESC[RIBE]", new OracleSQLPlusCommandContainer("DESC[RIBE]", true));
            retValue.Add("DISC[ONNECT]", new OracleSQLPlusCommandContainer("DISC[ONNECT]", true));
            retValue.Add("EXEC[UTE]", new OracleSQLPlusCommandContainer("EXEC[UTE]", true));
            retValue.Add("EXIT", new OracleSQLPlusCommandContainer("EXIT", true));
            retValue.Add("ED[IT]", new OracleSQLPlusCommandContainer("ED[IT]", false));
            retValue.Add("I[NPUT]", new OracleSQLPlusCommandContainer("I[NPUT]", true));
            retValue.Add("L[IST]", new OracleSQLPlusCommandContainer("L[IST]", true));
            retValue.Add("PRI[NT]", new OracleSQLPlusCommandContainer("PRI[NT]", true));
            retValue.Add("PRO[MPT]", new OracleSQLPlusCommandContainer("PRO[MPT]", true));
            retValue.Add("PASSW[ORD]", new OracleSQLPlusCommandContainer("PASSW[ORD]", true));
            retValue.Add("QUIT", new OracleSQLPlusCommandContainer("QUIT", true));
            retValue.Add("REM[ARK]", new OracleSQLPlusCommandContainer("REM[ARK]", true));
            retValue.Add("REPF[OOTER]", new OracleSQLPlusCommandContainer("REPF[OOTER]", false));
            retValue.Add("REPH[EADER]", new OracleSQLPlusCommandContainer("REPH[EADER]", false));
            retValue.Add("R[UN]", new OracleSQLPlusCommandContainer("R[UN]", true));
            retValue.Add("SAV[E]", new OracleSQLPlusCommandContainer("SAV[E]", true));
            
            //Show Commands
            var show = new OracleSQLPlusCommandContainer("SHO[W]", true);

            // Among the extra commands, only SHO[W] gets an explicit Category. The others keep
            // whatever the container constructor sets.
            show.Category = OracleSQLPlusStmtSubType.G_S_SHOW;
            retValue.Add("SHO[W]", show);
            retValue.Add("/", new OracleSQLPlusCommandContainer("/", true));
            retValue.Add("SHUTDOWN", new OracleSQLPlusCommandContainer("SHUTDOWN", false));
            retValue.Add("STARTUP", new OracleSQLPlusCommandContainer("STARTUP", false));
            retValue.Add("RECOVER", new OracleSQLPlusCommandContainer("RECOVER", false));
            retValue.Add("SPO[OL]", new OracleSQLPlusCommandContainer("SPO[OL]", true));
            retValue.Add("STA[RT]", new OracleSQLPlusCommandContainer("STA[RT]", true));
            retValue.Add("STORE", new OracleSQLPlusCommandContainer("STORE", true));
            retValue.Add("TIMI[NG]", new OracleSQLPlusCommandContainer("TIMI[NG]", true));
            retValue.Add("TTI[TLE]", new OracleSQLPlusCommandContainer("TTI[TLE]", false));
            retValue.Add("UNDEF[INE]", new OracleSQLPlusCommandContainer("UNDEF[INE]", true));
            retValue.Add("VAR[IABLE]", new OracleSQLPlusCommandContainer("VAR[IABLE]", true));
            retValue.Add("WHENEVER", new OracleSQLPlusCommandContainer("WHENEVER", true));
            retValue.Add("XQUERY", new OracleSQLPlusCommandContainer("XQUERY", true));

            // Replaces the empty dictionary from the property initializer.
            AllSyntaxStore = retValue;
        }

        /// <summary>
        /// Builds the option model for one SET command. The name is normalized and looked up in
        /// setCommandsSyntaxDictionary, and a name missing from that table makes the Dictionary
        /// indexer throw KeyNotFoundException. A null or empty name skips all parsing and goes
        /// straight to PopulateAdditionalDetails with the new description. Otherwise the first
        /// syntax tokens, one per word of the name, become a regex for the command words. The
        /// remaining tokens are rejoined and scanned into options.
        /// </summary>
        internal OracleSQLPlusCommandDescription GetCommandDescription(string commandName) {
            OracleSQLPlusCommandDescription retValue = new OracleSQLPlusCommandDescription();
            if (!string.IsNullOrEmpty(commandName)) {
                string processedCommandText = ProcessCommandName(commandName);
                // The keys are case-sensitive, which is why ProcessCommandName upper-cases the
                // name first. For example, "set echo" becomes "SET ECHO".
                OracleSQLPlusCommandContainer cmdContainer = setCommandsSyntaxDictionary[processedCommandText];

                // When IsEmpty reports false, the container's stored Description is returned as it
                // is. Neither the scan below nor PopulateAdditionalDetails runs on it.
                if (!cmdContainer.IsEmpty()) {
                    return cmdContainer.Description;
                }

                string processedSyntax = cmdContainer.Syntax.Trim();
                retValue.Name = processedCommandText;
                retValue.Usage = cmdContainer.Usage;

                // The name and the syntax are split by the same helper so their token positions
                // line up. For "SET ECHO", the name gives two tokens, and those positions in "SET
                // ECHO {ON | OFF}" hold SET and ECHO.
                string[] commandNameTokensInSyntax = OracleSQLPlusHelper.Split(processedSyntax);
                string[] commandNameTokens = OracleSQLPlusHelper.Split(processedCommandText);


                string syntax = string.Empty;
                // Positions below the name's token count build the command-word regex. Every later
                // token is appended, with one leading space, to syntax. For SET FEEDBACK, the
                // tokens SET and FEED[BACK] become GenerateShortCutRegex pieces joined by \s+, so
                // any run of whitespace between the typed words still matches. The brace group
                // after them becomes the argument grammar.
                for (int index = 0; index < commandNameTokensInSyntax.Length; index++) {
                    if (index >= commandNameTokens.Length) {
                        syntax = syntax + OracleSQLPlusConstants.SPACE.ToString() + commandNameTokensInSyntax[index];
                    } else {
                        if (index == 0) {
                            // The first word starts the regex on its own. Prefixing it with \s+
                            // would demand whitespace before the command.
                            retValue.Regex = OracleSQLPlusHelper.GenerateShortCutRegex(commandNameTokensInSyntax[index]);
                        } else {
                            retValue.Regex = retValue.Regex + @"\s+" + OracleSQLPlusHelper.GenerateShortCutRegex(commandNameTokensInSyntax[index]);
                        }
                    }
                    //when we define total command as two words, example set escape, rest of the syntax should be set escape blah..
                }

                // Removes the leading space added before the first appended token.
                syntax = syntax.Trim();
                // Scanner state. possibleArgument collects the current value, and currentOption is
                // the option being filled. optionInitializationStarted means an outer [ group is
                // open, and optionOptionInitialized means a { group is open.
                // insideSquareBracketOption means a [ met inside a group belongs to an abbreviated
                // word such as IMM[EDIATE].
                string possibleArgument = string.Empty;
                OracleSQLPlusCommandOption currentOption = null;
                bool optionInitializationStarted = false, optionOptionInitialized = false, insideSquareBracketOption = false;

                // Each character is handled by kind. Braces and brackets open and close groups,
                // and | ends one alternative. A space either belongs to the value being collected
                // or closes a bare word. Any other character is appended to possibleArgument.
                for (int i = 0; i < syntax.Length; i++) {
                    // A brace either starts a top-level mandatory choice or, inside an open outer
                    // bracket group, turns that group into a label option.
                    if (syntax[i] == "{"[0]) {
                        if (optionInitializationStarted) {
                            // The text collected since the [ becomes the label, for example SIZE
                            // in [SIZE {UNL[IMITED]| n }]. The option is optional as a whole, yet
                            // ArgumentMandatory makes a label given without a value an error in
                            // GetOptionResult.
                            currentOption = new OracleSQLPlusCommandOption();

                            //we are initializing mandatory option because we got inside opitonal option/argument initialization
                            optionOptionInitialized = true;
                            currentOption.Mandatory = false;
                            currentOption.ArgumentMandatory = true;
                            currentOption.Label = possibleArgument.Trim();
                            currentOption.IsLabelOption = true;
                            possibleArgument = string.Empty;
                        } else {
                            // A top-level group such as {ON | OFF} is a mandatory option. It joins
                            // Options only when its closing brace is reached.
                            currentOption = new OracleSQLPlusCommandOption();
                            optionOptionInitialized = true;
                            currentOption.Mandatory = true;
                        }
                    } else if (syntax[i] == "["[0]) {
                        if (!optionInitializationStarted && !optionOptionInitialized) {
                            currentOption = new OracleSQLPlusCommandOption();
                            optionInitializationStarted = true;
                        } else if (optionOptionInitialized | optionInitializationStarted) {
                            possibleArgument += syntax[i].ToString();
                            insideSquareBracketOption = true;
                        }
                    } else if (syntax[i] == "}"[0]) {
                        // Inside an outer bracket group, the closing brace adds the last value but
                        // leaves the option open, because the option is added at the matching ].
                        // At top level, the option is complete and is added right away.
                        if (optionInitializationStarted & optionOptionInitialized) {
                            OracleSQLPlusCommandOptionPossibleValue possibilities = new OracleSQLPlusCommandOptionPossibleValue();
                            // The value is typed from its trimmed text but stored untrimmed, for
                            // example " ON ". The comparisons in PopulateAdditionalDetails and
                            // GetOptionResult trim it again.
                            possibilities.Type = GetType(possibleArgument.Trim());
                            possibilities.Value = possibleArgument;
                            if (currentOption != null) {
                                currentOption.Possibilities.Add(possibilities);
                            }

                            possibleArgument = string.Empty;
                            optionOptionInitialized = false;
                        } else {
                            OracleSQLPlusCommandOptionPossibleValue possibilities = new OracleSQLPlusCommandOptionPossibleValue();
                            possibilities.Type = GetType(possibleArgument.Trim());
                            possibilities.Value = possibleArgument;
                            if (currentOption != null) {
                                currentOption.Possibilities.Add(possibilities);
                            }

                            retValue.Options.Add(currentOption);
                            possibleArgument = string.Empty;
                            optionOptionInitialized = false;
                        }
                    } else if (syntax[i] == "]"[0]) {
                        // A ] that closes an abbreviated tail is kept as part of the word. Any
                        // other ] closes the outer group.
                        if (insideSquareBracketOption) {
                            possibleArgument += syntax[i].ToString();
                            insideSquareBracketOption = false;
                        } else if (optionInitializationStarted) {
                            // When an outer group closes, any pending text is its last value. For
                            // example, [TRUNCATE] or [EXP[LAIN]] becomes an optional option with
                            // one fixed value. For a label group the values were already added at
                            // its closing brace, so nothing is pending. The option is then added
                            // and the group state cleared.
                            if (possibleArgument.Trim().Length > 0) {
                                OracleSQLPlusCommandOptionPossibleValue possibilities = new OracleSQLPlusCommandOptionPossibleValue();
                                possibilities.Type = GetType(possibleArgument.Trim());
                                possibilities.Value = possibleArgument;
                                if (currentOption != null) {
                                    currentOption.Possibilities.Add(possibilities);
                                }
                            }
                            retValue.Options.Add(currentOption);
                            currentOption = null;
                            optionInitializationStarted = false;
                            possibleArgument = string.Empty;
                        }
                    } else if (syntax[i] == "|"[0]) {
                        // A | ends one alternative. The first alternative becomes the option's
                        // DefaultValue, so for {80 | n} the default is 80. The last alternative
                        // has no | after it and is added by the closing brace or bracket instead.
                        // An option with only one value therefore gets no DefaultValue here.
                        OracleSQLPlusCommandOptionPossibleValue possibilities = new OracleSQLPlusCommandOptionPossibleValue();
                        possibilities.Type = GetType(possibleArgument.Trim());
                        possibilities.Value = possibleArgument;
                        if (currentOption != null) {
                            if (currentOption.Possibilities.Count == 0) {
                                currentOption.DefaultValue = possibilities;
                            }
                            currentOption.Possibilities.Add(possibilities);
                        }
                        possibleArgument = string.Empty;
                    } else if (syntax[i] == OracleSQLPlusConstants.SPACE) {
                        // Inside any group, spaces stay part of the value, so labels and words
                        // keep their spacing until they are trimmed.
                        if (optionOptionInitialized | optionInitializationStarted) {//we are initializing option
                            possibleArgument += syntax[i].ToString();
                        } else if (possibleArgument.Trim().Length > 0) {//argument initialization has been done here
                                                                        //but argument is not getting added
                            currentOption = new OracleSQLPlusCommandOption();
                            // Outside any group, a space after collected text closes a bare word,
                            // such as HTML in SET MARK[UP] HTML, into a mandatory option with that
                            // one fixed value. Spaces with nothing collected, such as those
                            // between groups, are ignored.
                            currentOption.Mandatory = true;
                            OracleSQLPlusCommandOptionPossibleValue possibilities = new OracleSQLPlusCommandOptionPossibleValue();
                            possibilities.Type = GetType(possibleArgument.Trim());
                            possibilities.Value = possibleArgument;
                            currentOption.Possibilities.Add(possibilities);
                            retValue.Options.Add(currentOption);
                            possibleArgument = string.Empty;
                            currentOption = null;
                        }
                    } else {
                        // Ordinary characters, including symbols in values such as SQL> or #, go
                        // into the current value.
                        possibleArgument += syntax[i].ToString();
                    }
                }
            }

            // Runs after the scan, and also when the name was null or empty. It does not run for
            // the stored Description returned earlier.
            PopulateAdditionalDetails(retValue);
            return retValue;
        }

        /// <summary>
        /// Post-processes a freshly scanned description. It first sorts and flags each option's
        /// values, then applies per-command adjustments that address options by index. Those
        /// indices must match the option order that the syntax strings produce.
        /// </summary>
        private void PopulateAdditionalDetails(OracleSQLPlusCommandDescription commandDescription) {
            foreach (OracleSQLPlusCommandOption option in commandDescription.Options) {
                // Orders possibilities by the numeric value of their OracleSQLPlusOptionType, with
                // null entries first. GetOptionResult tries them in this order and stops at the
                // first INTEGER, TEXT or CHAR value. The order therefore decides whether fixed
                // words such as ON and OFF are compared before a free value takes the token.
                option.Possibilities.Sort((x, y) => {
                    if (x == null && y == null)
                        return 0;
                    else if (x == null)
                        return -1;
                    else if (y == null)
                        return 1;
                    else
                        return ((int)x.Type).CompareTo((int)y.Type);
                });
                // Positional is set for every mandatory option and for optional options without a
                // label. An optional label option keeps its existing Positional value.
                if (!option.Mandatory && !option.IsLabelOption) {
                    option.Positional = true;
                } else if (option.Mandatory) {
                    option.Positional = true;
                }
                // Values equal to ON or OFF, ignoring case and surrounding spaces, are flagged
                // IsBoolean.
                foreach (OracleSQLPlusCommandOptionPossibleValue possibility in option.Possibilities) {
                    string value = possibility.Value;
                    if (!string.IsNullOrEmpty(value)) {
                        value = value.Trim();

                        if (string.Equals(value, "ON", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "OFF", StringComparison.OrdinalIgnoreCase)) {
                            possibility.IsBoolean = true;
                        }
                    }
                }
            }

            // Any name containing SEP (SET COLSEP, SET HEADSEP, SET RECSEP, SET RECSEPCHAR or SET
            // CMDSEP) lets its first option accept a letter, digit or whitespace as its single
            // character. The CHAR check in GetOptionResult otherwise rejects those.
            if (commandDescription.Name.ToUpperInvariant().Contains("SEP")) {
                commandDescription.Options[0].AllowAlphanumericAndSpace = true;
            }
            // The result of GetName is compared below with bare setting names such as
            // ERRORLOGGING, not with full keys like "SET ERRORLOGGING".
            string name = commandDescription.GetName();
            // For SET ERRORLOGGING, the table name at index 1 keeps its enclosing quotes. A TABLE
            // or IDENTIFIER label given without a value gets its own message through RaiseError
            // instead of the general usage text.
            if (string.Equals(name, "ERRORLOGGING", StringComparison.OrdinalIgnoreCase)) {
                commandDescription.Options[1].RetainEnclosingQuotation = true;
                commandDescription.Options[1].MissingOptionMessage = OracleSQLPlusErrorMessages.MISSING_TABLE_NAME_FOR_SET_ERRORLOGGING_ON_TABLE;
                commandDescription.Options[3].MissingOptionMessage = OracleSQLPlusErrorMessages.INVALID_IDENTIFIER_FOR_SET_ERRORLOGGING_ON_IDENTIFIER;
            }

            // APPINFO's only option, {ON | OFF | text}, keeps enclosing quotes on its value.
            if (string.Equals(name, "APPINFO", StringComparison.OrdinalIgnoreCase)) {
                commandDescription.Options[0].RetainEnclosingQuotation = true;
            }

            // With ArgumentsRequired false, Validate skips its check for SET NULL.
            if (string.Equals(name, "NULL", StringComparison.OrdinalIgnoreCase)) {
                commandDescription.ArgumentsRequired = false;
            }

            if (string.Equals(name, "ESCCHAR", StringComparison.OrdinalIgnoreCase)) {
                // Attaches a command-specific error raiser to the only option. RaiseError's last
                // branch calls it instead of the generic unknown-option report.
                commandDescription.Options[0].CommandParsingErrorHandler += OracleSQLPlusSetEscCharCommand.RaiseParsingError;
            }
        }

        /// <summary>
        /// Entry point that rebuilds the description from the syntax table on every call and parses
        /// commandText with it. commandName selects the SET entry, for example "SET ECHO".
        /// commandText is the full command line, including those command words.
        /// </summary>
        internal OracleSQLPlusCommandParseResult Parse(string commandName, string commandText) {
            OracleSQLPlusCommandDescription description = GetCommandDescription(commandName);
            return Parse(description, commandText);
        }

        /// <summary>
        /// Returns one OptionResults entry per option, indexed like description.Options, plus
        /// NextCommandIndex. NextCommandIndex is the offset in the original commandText where
        /// parsing stopped, so the caller can continue from there.
        /// </summary>
        private OracleSQLPlusCommandParseResult Parse(OracleSQLPlusCommandDescription description, string commandText) {
            OracleSQLPlusCommandParseResult retValue = new OracleSQLPlusCommandParseResult(description);

            // Extends the command-word regex so that whitespace or the end of the text must follow
            // the last command word.
            Regex commandNameRegex = new Regex(description.Regex + @"(\s+|$)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);

            var commandNameMatch = commandNameRegex.Match(commandText);
            // The match length, not its index, is used as the offset where arguments start. On
            // success this expects the command words at position 0. A failed match has length 0.
            int currentIndex = commandNameMatch.Length;
            int nextCommandIndex = currentIndex;
            if (commandNameMatch.Success) {
                // Handles the case where nothing follows the command words. A mandatory first
                // option flagged IsBoolean gives the must-be-ON-or-OFF error. A command with
                // several options gets the missing-option message plus its usage. A single option
                // with an INTEGER value, such as SET LINESIZE {80 | n}, yields the result "0". Any
                // other single option reports that a string was expected.
                if (commandText.Substring(currentIndex).Trim().Length == 0) {
                    if (description.Options[0].IsBoolean && description.Options[0].Mandatory) {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.COMMAND_MUST_BE_SET_ON_OR_OFF, description.GetName());
                    } else if (description.Options.Count > 1) {
                        throw new OracleSQLPlusException(string.Format(OracleSQLPlusErrorMessages.SET_GENERIC_MISSING_SET_OPTION, description.GetName()) + Environment.NewLine + description.Usage);
                    } else {
                        foreach (OracleSQLPlusCommandOptionPossibleValue value in description.Options[0].Possibilities) {
                            if (value.Type == OracleSQLPlusOptionType.INTEGER) {
                                retValue.OptionResults[0] = new OracleSQLPlusOptionParseResult() {
                                    Option = description.Options[0],
                                    MatchedPossibility = value,
                                    Result = "0" //default: 0
                                };
                                // NextCommandIndex is the length of the command-word match here,
                                // and Validate is not run.
                                retValue.NextCommandIndex = nextCommandIndex;
                                return retValue;
                            }
                        }

                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_STRING_EXPECTED_BUT_NOT_FOUND);
                    }
                }

                // Each pass of this loop skips separators, offers the rest to the unmatched
                // options in order, takes the first match, and then starts again from the first
                // option. Options may therefore come in any order, for example SET SERVEROUTPUT ON
                // FORMAT WRAPPED SIZE 2000. The loop ends when a pass matches nothing or the text
                // is used up. Leftover text is not an error here.
                bool foundAny = true;
                bool reachedEnd = false;

                while (foundAny && !reachedEnd) {
                    // currentIndex is relative to the shortened commandText, while
                    // nextCommandIndex counts from the start of the original text. Both advance
                    // together over separators.
                    while (currentIndex < commandText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commandText[currentIndex])) {   //Eliminate all white space 
                        currentIndex++;
                        nextCommandIndex++;
                    }

                    // Cuts commandText to the unparsed rest, so each GetOptionResult call sees
                    // text that starts at a value.
                    commandText = commandText.Substring(currentIndex);
                    foundAny = false;
                    for (int j = 0; j < description.Options.Count; j++) {
                        OracleSQLPlusCommandOption option = description.Options[j];
                        // Options already matched are skipped, so each option is filled at most
                        // once. In SET ECHO ON ON, the second ON matches nothing, and
                        // NextCommandIndex points at it.
                        if (retValue.OptionResults[j].MatchedPossibility == null) {//process only those option which are not matched

                            // If an unmatched mandatory option does not fit the front token,
                            // GetOptionResult raises an error instead of letting a later option
                            // try.
                            var matchResult = GetOptionResult(option, description, commandText);
                            if (matchResult.Item3 != null) {

                                // Item2 is an offset in the shortened text. It becomes the new
                                // currentIndex and is added to the running offset from the
                                // original start.
                                currentIndex = matchResult.Item2;
                                nextCommandIndex += matchResult.Item2;

                                foundAny = true;
                                // Compares against the shortened text, whose positions match the
                                // offsets GetOptionResult returns.
                                reachedEnd = currentIndex >= commandText.Length;
                                retValue.OptionResults[j] = new OracleSQLPlusOptionParseResult() {
                                    Option = option,
                                    MatchedPossibility = matchResult.Item3,
                                    Result = matchResult.Item1.ToString()


                                };
                                break;
                            }
                        }
                    }
                }
            }

            // If the command words did not match, the loop is skipped and NextCommandIndex stays
            // 0. Validate then decides whether that is an error.
            retValue.NextCommandIndex = nextCommandIndex;
            Validate(retValue, description);
            return retValue;
        }

        /// <summary>
        /// Applies only when ArgumentsRequired is set. One matched option anywhere is enough to
        /// pass. If none matched, a command with several options throws its usage text, and a
        /// command with a single option throws the string-expected error.
        /// </summary>
        private void Validate(OracleSQLPlusCommandParseResult parseResult, OracleSQLPlusCommandDescription description) {
            if (description.ArgumentsRequired) {
                bool foundAny = false;
                foreach (OracleSQLPlusOptionParseResult result in parseResult.OptionResults) {
                    if (result.MatchedPossibility != null) {
                        foundAny = true;
                    }
                    if (foundAny) {
                        break;
                    }
                }
                if (!foundAny) {
                    if (description.Options.Count > 1) {
                        throw new OracleSQLPlusException(description.Usage);
                    } else {
                        throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_STRING_EXPECTED_BUT_NOT_FOUND);
                    }
                }
            }
        }

        public bool optionArgumentMandatory { get; set; }


        /// <summary>
        /// Tries to read one option from the front of commandText. It returns the value or null,
        /// the offset just past what was consumed, and the matched possibility. Callers treat a
        /// null third item as no match, in which case the offset is -1 plus any label length. A
        /// missing value becomes an exception here instead of a returned miss in two cases: for a
        /// mandatory option, and for a label option whose label was found and whose argument is
        /// required.
        /// </summary>
        internal static Tuple<object, int, OracleSQLPlusCommandOptionPossibleValue> GetOptionResult(OracleSQLPlusCommandOption option, OracleSQLPlusCommandDescription description, string commandText) {
            object result = null;
            int nextCommandIndex = -1;
            bool labelFound = false;
            int extraCharactersIndex = 0;
            OracleSQLPlusCommandOptionPossibleValue matchedPossibility = null;

            // A label option must first find its label, matched through GenerateShortCutRegex, as
            // the first word. The label is cut off, and its length is remembered so the returned
            // offset still counts from the start of the text passed in.
            if (option.IsLabelOption) {
                Regex labelRegex = new Regex(@"^" + OracleSQLPlusHelper.GenerateShortCutRegex(option.Label) + @"((\s+)|($))", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                var labelMatch = labelRegex.Match(commandText);
                if (labelMatch.Success) {//label has to be removed and set again to true width which the provided command text can be validated
                    commandText = commandText.Substring(labelMatch.Index + labelMatch.Length);
                    extraCharactersIndex = labelMatch.Index + labelMatch.Length;
                    labelFound = true;
                }
            }

            // When the label is absent, a label option tries no values and returns a miss. That is
            // not an error, because the scanner creates label options as non-mandatory.
            if (!option.IsLabelOption || (option.IsLabelOption & labelFound)) {
                foreach (OracleSQLPlusCommandOptionPossibleValue possibility in option.Possibilities) {
                    // The front token is read once per possibility, the same way each time. Quotes
                    // are kept only when RetainEnclosingQuotation is set, and the last argument
                    // depends on whether the option is IsBoolean.
                    Tuple<string, int> textResult = OracleSQLPlusHelper.GetFirstStringToken(commandText, option.RetainEnclosingQuotation, !option.IsBoolean);

                    if (possibility.Type == OracleSQLPlusOptionType.FIXED_WITH_SHORTCUT || possibility.Type == OracleSQLPlusOptionType.FIXED) {
                        if (possibility.Type == OracleSQLPlusOptionType.FIXED_WITH_SHORTCUT) {
                            // Abbreviable words match through GenerateShortCutRegex followed by
                            // whitespace or the end. Whatever form the regex accepts, the result
                            // is the full word with brackets removed, so IMM[EDIATE] reports
                            // IMMEDIATE.
                            Regex regex = new Regex(OracleSQLPlusHelper.GenerateShortCutRegex(possibility.Value) + @"((\s+)|($))", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                            var match = regex.Match(textResult.Item1);
                            if (!match.Success) {
                                continue;
                            } else {
                                result = possibility.Type == OracleSQLPlusOptionType.FIXED_WITH_SHORTCUT ? possibility.Value.Replace(OracleSQLPlusCommandParser.OPEN_SQUARE_BRACKET, "").Replace(OracleSQLPlusCommandParser.CLOSE_SQUARE_BRACKET, "").Trim() : match.Value.Trim().ToUpperInvariant();
                                nextCommandIndex = textResult.Item2;
                                matchedPossibility = possibility;
                                break;
                            }
                        } else {
                            // Plain words are compared case-insensitively after trimming and are
                            // reported upper-cased, so on becomes ON.
                            if (string.Equals(textResult.Item1.Trim(), possibility.Value.Trim(), StringComparison.OrdinalIgnoreCase)) {
                                result = textResult.Item1.Trim().ToUpperInvariant();
                                nextCommandIndex = textResult.Item2;
                                matchedPossibility = possibility;
                                break;
                            } else {
                                continue;
                            }

                        }
                    } else if (possibility.Type == OracleSQLPlusOptionType.INTEGER) {
                        int intValue;
                        // A number that fits in int ends the search with an int result. Anything
                        // else, including a value beyond int range such as 3000000000, ends it
                        // with an exception. The message names the command when IsIntegerCommand
                        // is set, and otherwise quotes the unknown option followed by the usage.
                        // Values sorted after an INTEGER possibility are never tried for a
                        // non-numeric token.
                        if (int.TryParse(textResult.Item1, out intValue)) {
                            result = intValue;
                            // The offset comes from EndIndexOfArgument applied to the token alone,
                            // not from the offset the token reader returned.
                            nextCommandIndex = OracleSQLPlusHelper.EndIndexOfArgument(textResult.Item1);
                            matchedPossibility = possibility;
                            break;
                        } else {
                            if (description.IsIntegerCommand) {
                                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.COMMAND_OPTION_NOT_A_VALID_NUMBER, description.GetName());
                            } else {
                                throw new OracleSQLPlusException(OracleSQLPlusHelper.GetUnknownSetOptionMessage(textResult.Item1) + Environment.NewLine + description.Usage);
                            }
                        }
                    } else if (possibility.Type == OracleSQLPlusOptionType.TEXT || possibility.Type == OracleSQLPlusOptionType.CHAR) {
                        // TEXT and CHAR accept whatever token was read, so they match
                        // unconditionally and stop the search.
                        matchedPossibility = possibility;
                        string textValue = textResult.Item1;

                        // A CHAR value goes through EnsureSingleCharacter. Unless
                        // AllowAlphanumericAndSpace is set, as it is for the SEP commands, a value
                        // starting with a letter, digit or whitespace is rejected. For example,
                        // SET CONCAT a raises the alphanumeric-or-whitespace error.
                        if (possibility.Type == OracleSQLPlusOptionType.CHAR) {
                            OracleSQLPlusHelper.EnsureSingleCharacter(textValue);
                            if (!option.AllowAlphanumericAndSpace) {
                                if (Char.IsLetterOrDigit(textValue[0]) || Char.IsWhiteSpace(textValue[0])) {
                                    throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_COMMAND_CHARACTER_CANNOT_BE_ALPHANUMERIC_OR_WHITESPACE, description.GetName());
                                }
                            }
                        }

                        result = textValue;
                        nextCommandIndex = textResult.Item2;
                        break;
                    } else if (possibility.Type == OracleSQLPlusOptionType.DATABASE_OBJECT_NAME) {
                        // Database object names may contain dots with spaces around them. The loop
                        // keeps appending a dot and the following token while one side of the join
                        // is a dot. For "hr . errlog TRUNCATE" the name grows to hr, then hr.,
                        // then hr.errlog. At TRUNCATE neither side is a dot, so the loop stops
                        // with the offset at that word.
                        string name = textResult.Item1;
                        nextCommandIndex = textResult.Item2;
                        while (nextCommandIndex < commandText.Length) {
                            while (nextCommandIndex < commandText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commandText[nextCommandIndex])) {   //Eliminate all white space 
                                nextCommandIndex++;
                            }

                            if (nextCommandIndex >= commandText.Length) {
                                break;
                            }

                            if (commandText[nextCommandIndex] == "."[0]) {
                                name += ".";
                                nextCommandIndex++;
                            }

                            while (nextCommandIndex < commandText.Length && OracleSQLPlusHelper.IsCharWordSeprator(commandText[nextCommandIndex])) {   //Eliminate all white space 
                                nextCommandIndex++;
                            }

                            // Later parts of the name always keep their quotes, whatever
                            // RetainEnclosingQuotation says.
                            var tmpResult = OracleSQLPlusHelper.GetFirstStringToken(commandText.Substring(nextCommandIndex), true, true);
                            if (!string.IsNullOrEmpty(tmpResult.Item1)) {
                                if (name.EndsWith(".") || tmpResult.Item1.StartsWith(".")) {
                                    name += tmpResult.Item1;
                                    nextCommandIndex += tmpResult.Item2;
                                } else {
                                    break;
                                }
                            }
                        }


                        result = name;
                        matchedPossibility = possibility;
                    }
                }
            }
            // An empty string counts as missing, so a blank TEXT value is treated the same as no
            // value.
            if (result == null || result.ToString().Length == 0) {
                // Missing is an error only for a mandatory option, or for a label option whose
                // label appeared and whose argument is required, such as TABLE given without a
                // name.
                if (option.Mandatory || (option.IsLabelOption & labelFound && option.ArgumentMandatory)) {
                    RaiseError(option, description, commandText, labelFound);
                }
            }

            // Adding the label length back makes the offset relative to the text the caller passed
            // in.
            nextCommandIndex += extraCharactersIndex;
            return new Tuple<object, int, OracleSQLPlusCommandOptionPossibleValue>(result, nextCommandIndex, matchedPossibility);
        }

        /// <summary>
        /// Chooses the message for a missing value. A sole option flagged IsBoolean gets the
        /// must-be-ON-or-OFF error. With several options, a label-specific MissingOptionMessage is
        /// used when the label was present, and the usage text otherwise. A single option with
        /// blank remaining text gets the string-expected error. Any other text goes to the option's
        /// CommandParsingErrorHandler when one is attached, and to the generic unknown-option
        /// report otherwise.
        /// </summary>
        private static void RaiseError(OracleSQLPlusCommandOption option, OracleSQLPlusCommandDescription description, string commandText, bool labelFound) {
            if (description.Options.Count == 1 && option.IsBoolean) {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.COMMAND_MUST_BE_SET_ON_OR_OFF, description.GetName());
            } else if (description.Options.Count > 1) {
                if (option.IsLabelOption & labelFound && option.ArgumentMandatory && !string.IsNullOrEmpty(option.MissingOptionMessage)) {
                    throw new OracleSQLPlusException(option.MissingOptionMessage);
                }
                throw new OracleSQLPlusException(description.Usage);
            } else if (commandText.Trim().Length == 0) {
                throw OracleSQLPlusExceptionFactory.GetException(OracleSQLPlusErrorCode.SET_STRING_EXPECTED_BUT_NOT_FOUND);
            } else {
                if (option.CommandParsingErrorHandler != null) {
                    option.CommandParsingErrorHandler(commandText);
                } else {
                    OracleSQLPlusHelper.RaiseUnknownSetCommandOption(commandText);
                }
            }
        }

        /// <summary>
        /// Classifies one syntax value, and the order of the tests matters. Integers and n come
        /// first, so 80 is INTEGER, and text is TEXT. Anything containing both brackets is
        /// FIXED_WITH_SHORTCUT, so IMM[EDIATE] is abbreviable. c is CHAR and databaseobject is
        /// DATABASE_OBJECT_NAME. Everything else, including ON, SQL&gt;, @ and an empty value, is
        /// FIXED.
        /// </summary>
        private OracleSQLPlusOptionType GetType(string token) {
            var retValue = OracleSQLPlusOptionType.NONE;
            token = token.Trim();

            if (IsIntegerType(token)) {
                retValue = OracleSQLPlusOptionType.INTEGER;
            } else if (string.Equals(token, text, StringComparison.OrdinalIgnoreCase)) {
                retValue = OracleSQLPlusOptionType.TEXT;
            } else if (token.Contains(OracleSQLPlusCommandParser.OPEN_SQUARE_BRACKET) && token.Contains(OracleSQLPlusCommandParser.CLOSE_SQUARE_BRACKET)) {
                retValue = OracleSQLPlusOptionType.FIXED_WITH_SHORTCUT;
            } else if (string.Equals(token, c, StringComparison.OrdinalIgnoreCase)) {
                retValue = OracleSQLPlusOptionType.CHAR;
            } else if (string.Equals(token, databaseobject, StringComparison.OrdinalIgnoreCase)) {
                retValue = OracleSQLPlusOptionType.DATABASE_OBJECT_NAME;
            } else {
                retValue = OracleSQLPlusOptionType.FIXED;
            }
            return retValue;
        }

        /// <summary>
        /// True for any token that char.TryParse accepts, meaning exactly one character, or for the
        /// placeholder c in any case.
        /// </summary>
        private static bool IsCharType(string token) {
            char fakeVar;
            bool isActualChar = char.TryParse(token, out fakeVar);
            bool isCharIdentifier = string.Equals(token, c, StringComparison.OrdinalIgnoreCase);
            return isActualChar || isCharIdentifier;
        }

        /// <summary>
        /// True for any text that int.TryParse accepts, including signed values such as -1 and
        /// surrounding whitespace, or for the placeholder n in any case.
        /// </summary>
        private static bool IsIntegerType(string token) {
            int fakeInt;
            bool isActualInt = int.TryParse(token, out fakeInt);
            bool isIntegerIdentifier = string.Equals(token, n, StringComparison.OrdinalIgnoreCase);
            return isActualInt || isIntegerIdentifier;
        }

        /// <summary>
        /// Turns a user-typed name into the key form. The tokens from OracleSQLPlusHelper.Split are
        /// rejoined with single spaces and upper-cased with the invariant culture, so "set echo"
        /// becomes "SET ECHO" whatever the current culture.
        /// </summary>
        private string ProcessCommandName(string commandName) {
            string[] tokens = OracleSQLPlusHelper.Split(commandName);
            return string.Join(OracleSQLPlusConstants.SPACE.ToString(), tokens).ToUpperInvariant();
        }

        /// <summary>
        /// Maps subtypes to prototype commands. Called through this type, this indexer hides the
        /// Dictionary indexer. It returns null for an unknown key instead of throwing, and
        /// otherwise a new object of the stored prototype's runtime type. Activator.CreateInstance
        /// needs a public parameterless constructor on each command type. Code that uses the base
        /// Dictionary indexer gets the registered prototype itself.
        /// </summary>
        internal class OracleSQLPlusCommandInstanceProvider : Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusISQLPlusCommand> {
            internal OracleSQLPlusISQLPlusCommand this[OracleSQLPlusStmtSubType key] {
                get {
                    var result = this.ContainsKey(key) ? base[key] : null;
                    // The null check also covers a key that was registered with a null value, so
                    // such an entry yields null rather than an exception.
                    return result == null ? null : (OracleSQLPlusISQLPlusCommand)Activator.CreateInstance(result.GetType());
                }
            }
        }
    }
}
