/*
 * Decides whether a parsed command of the G_C_SQLPLUS statement type is unknown or unsupported,
 * using a table of command containers that the static constructor builds once. The table holds the
 * SET sub-options, each given the G_S_SET category, followed by the top-level commands.
 * ValidateCommandSupported routes a statement by its subtype. Unknown subtypes are matched against
 * every table entry, compound statements recurse into their children, and known subtypes use their
 * own entry. Entries marked for detection are judged by a token matcher that GetMatcher picks from
 * the container's ParserStatementSubType or Category. An exception that the helper recognises as
 * an unsupported command marks the statement before it is rethrown.
 */
using System;
using System.Collections.Generic;
using Oracle.Tools.Shared.Stackparser;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    #region class: OracleSQLPlusUnsupportedCommandHandler
    /// <summary>
    /// Keeps the command table and the matcher factories as static state and has no instance
    /// fields. The instances created inside ValidateCommandSupported exist only so that
    /// IsUnsupported can be called on them.
    /// </summary>
    internal class OracleSQLPlusUnsupportedCommandHandler
    {
        /// <summary>
        /// Runs once, before the class is first used. C# runs the initializer of the static
        /// AllCommandSyntaxMap property before this body, so the empty dictionary from that
        /// initializer is replaced by the filled one, not the reverse. An exception thrown here,
        /// such as a repeated dictionary key, surfaces as a TypeInitializationException on every
        /// later use of the class.
        /// </summary>
        static OracleSQLPlusUnsupportedCommandHandler()
        {
            OracleSQLPlusUnsupportedCommandHandler.InitializeCommandMapping();
        }

        /// <summary>
        /// Builds the whole subtype-to-container table in local dictionaries and assigns it to the
        /// property only at the end, so AllCommandSyntaxMap never exposes a half-filled table.
        /// Dictionary.Add throws on a repeated key, so each OracleSQLPlusStmtSubType may appear
        /// only once across the SET block and the top-level entries together.
        /// </summary>
        private static void InitializeCommandMapping()
        {
            // SET sub-options, keyed by their own subtype. Each entry takes the subtype, a syntax
            // pattern, an optional usage text and a final boolean. G_S_SET_FEEDBACK is the only
            // entry here whose object initializer also sets RunUnsuportedCommandDetection and
            // Category.
            Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer> repo = new Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer>() {
            { OracleSQLPlusStmtSubType.G_S_SET_APPINFO, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_APPINFO, "SET APPI[NFO] {ON | OFF | text}", "Usage: SET APPI[NFO]{ON | OFF | text}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_AUTOCOMMIT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_AUTOCOMMIT, "SET AUTO[COMMIT] {ON | OFF | IMM[EDIATE] | n}","Usage: SET AUTO[COMMIT] {OFF | ON | IMM[EDIATE] | n}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_AUTOPRINT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_AUTOPRINT, "SET AUTOP[RINT] {ON | OFF}","Usage: SET AUTOP[RINT] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_AUTORECOVERY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_AUTORECOVERY,"SET AUTORECOVERY [ON | OFF]", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_AUTOTRACE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_AUTOTRACE, "SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]","Usage: SET AUTOT[RACE] {ON | OFF | TRACE[ONLY]} [EXP[LAIN]] [STAT[ISTICS]]", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_BLOCKTERMINATOR, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_BLOCKTERMINATOR, "SET BLO[CKTERMINATOR] { ON | OFF |c}","Usage: SET BLO[CKTERMINATOR] {. | c | ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_CMDSEP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_CMDSEP, "SET CMDS[EP] {   ON | OFF |c}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_COLINVISIBLE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_COLINVISIBLE, "SET COLINV[ISIBLE] {ON | OFF}", "Usage: SET COLINVI[SIBLE] {ON | OFF}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_COLJSON, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_COLJSON, "SET COLJSON {ON | OFF}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_COLSEP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_COLSEP, "SET COLSEP {text}","Usage: SET COLSEP { \" \" | text}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_COMPATIBILITY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_COMPATIBILITY, "SET COM[PATIBILITY] {V7|V8|NATIVE}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_CONCAT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_CONCAT, "SET CON[CAT] {  ON | OFF | c }","Usage: SET CON[CAT] {. | c | ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_COPYCOMMIT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_COPYCOMMIT, "SET COPYC[OMMIT] {0 | n}","Usage: SET COPYC[OMMIT] {0 | n}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_COPYTYPECHECK, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_COPYTYPECHECK, "SET COPYTYPECHECK {ON | OFF}","SET COPYTYPECHECK {ON | OFF}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_DEFINE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_DEFINE, "SET DEF[INE] {  ON | OFF | c }","Usage: SET DEF[INE] {& | c | ON | OFF}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_DESCRIBE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_DESCRIBE, "SET DESC[RIBE] [DEPTH {ALL| n }] [LIN[ENUM] {ON | OFF}] [IND[ENT] {ON | OFF}]","Usage: SET DESCRIBE [DEPTH {1|n|ALL}] [LINENUM {ON|OFF}] [INDENT {ON|OFF}]", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_ECHO, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_ECHO, "SET ECHO {ON | OFF}","Usage: SET ECHO {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_EDITFILE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_EDITFILE, "SET EDITF[ILE] file_name[.ext]", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_EMBEDDED, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_EMBEDDED, "SET EMB[EDDED] {ON | OFF}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_ERRORLOGGING, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_ERRORLOGGING, "SET ERRORL[OGGING] {ON | OFF} [TABLE {databaseobject}] [TRUNCATE] [IDENTIFIER {text}]", "Usage: SET ERRORL[OGGING] {ON | OFF} [TABLE [schema.]tablename] [TRUNCATE] [IDENTIFIER identifier]", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_ESCAPE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_ESCAPE, "SET ESC[APE] { ON | OFF | c}","Usage: SET ESC[APE] {\\ | c | ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_ESCCHAR, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_ESCCHAR, "SET ESCCH[AR] {@ | ? | % | OFF}", "Usage: SET ESCCHAR [OFF | @ | ? | % ]", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_EXITC, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_EXITC, "SET EXITC[OMMIT] {ON | OFF}", "Usage: SET EXITC[OMMIT] {ON | OFF}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK,  new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK, "SET FEED[BACK] {  ON | OFF | n}", "Usage: SET FEED[BACK] {6 | n | ON | OFF}", false){ RunUnsuportedCommandDetection= true, Category = OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK}},
            { OracleSQLPlusStmtSubType.G_S_SET_FLAGGER, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_FLAGGER, "SET FLAGGER {OFF | ENTRY | INTERMED[IATE] | FULL}","Usage: SET FLAGGER { OFF | ENTRY | INTERMEDIATE | FULL }", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_FLUSH, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_FLUSH, "SET FLU[SH] {ON | OFF}", false ) },
            { OracleSQLPlusStmtSubType.G_S_SET_FULLCOLNAME, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_FULLCOLNAME, "SET FULLCOLNAME  {text}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_HEADING, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_HEADING,"SET HEA[DING] {ON | OFF}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_HEADINGSEP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_HEADINGSEP,"SET HEADS[EP] {  ON | OFF | c }" , true) },
            { OracleSQLPlusStmtSubType.G_S_SET_HISTORY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_HISTORY, "SET HIST[ORY]  {text}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_INSTANCE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_INSTANCE, "SET INSTANCE [text]", "Usage: SET INSTANCE [instance_path | LOCAL]", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_LINESIZE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_LINESIZE, "SET LIN[ESIZE] {80 | n}","Usage: SET LIN[ESIZE] n", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_LOBOFFSET, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_LOBOFFSET, "SET LOBOF[FSET] {1 | n}", "Usage: SET LOBOF[FSET] {1 | n}" , true) },
            { OracleSQLPlusStmtSubType.G_S_SET_LOBPREFETCH, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_LOBPREFETCH, "SET LOBPREFETCH  {text}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_LOGSOURCE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_LOGSOURCE, "SET LOGSOURCE [pathname]", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_LONGCHUNKSIZE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_LONGCHUNKSIZE, "SET LONGC[HUNKSIZE] {80 | n}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_LONG, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_LONG, "SET LONG {80 | n}", "Usage:  LONG {80|n}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_MARKUP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_MARKUP, "SET MARK[UP] HTML [ON | OFF] [HEAD {text}] [BODY {text}] [TABLE {text}] [ENTMAP {ON | OFF}] [SPO[OL] {ON | OFF}] [PRE[FORMAT] {ON | OFF}]", "Usage: SET MARKUP HTML [ON|OFF] [HEAD text] [BODY text]\r\n [TABLE text] [ENTMAP {ON|OFF}] [SPOOL {ON|OFF}] [PRE[FORMAT] {ON|OFF}]", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_NEWPAGE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_NEWPAGE, "SET NEWP[AGE] {1 | n | NONE}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_NULL, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_NULL,"SET NULL [text]", "Usage: SET NULL text", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_NUMBERFORMAT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_NUMBERFORMAT, "SET NUMF[ORMAT] format", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_NUMBERWIDTH, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_NUMBERWIDTH, "SET NUM[WIDTH] {10 | n}", "Usage: SET NUM[WIDTH] {10 | n}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_PAGESIZE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_PAGESIZE, "SET PAGES[IZE] {14 | n}", "Usage: SET PAGES[IZE] {14 | n}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_PAUSE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_PAUSE, "SET PAU[SE] {ON | OFF | text}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_RECSEPCHAR, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_RECSEPCHAR, "SET RECSEPCHAR {c}", "Usage: SET RECSEPCHAR { | c}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_RECSEP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_RECSEP, "SET RECSEP {WR[APPED] | EA[CH] | OFF}", "Usage: SET RECSEP {WR[APPED] | EA[CH] | OFF}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_ROWLIMIT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_ROWLIMIT, "SET ROWLIMIT  {text}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_ROWPREFETCH, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_ROWPREFETCH, "SET ROWPREFETCH  {text}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_SECUREDCOL, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SECUREDCOL, "SET SECUREDCOL {OFF | ON} [UNAUTH[ORIZED] text] [UNK[NOWN] text]", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_SERVEROUTPUT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SERVEROUTPUT, "SET SERVEROUT[PUT] {ON | OFF} [SIZE {UNL[IMITED]| n  }] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED]}]", "Usage: SET SERVEROUTPUT {ON | OFF} [SIZE {n | UNL[IMITED]} ] [FOR[MAT] {WRA[PPED] | WOR[D_WRAPPED] | TRU[NCATED] } ]", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_SHIFTINOUT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SHIFTINOUT, "SET SHIFT[INOUT] {VIS[IBLE] | INV[ISIBLE]}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_SHOWMODE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SHOWMODE, "SET SHOW[MODE] {ON | OFF | BEFORE | AFTER | BOTH}", "Usage: SET SHOW[MODE] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLBLANKLINES, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLBLANKLINES, "SET SQLBL[ANKLINES] {ON | OFF}", "Usage: SET SQLBL[ANKLINES] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLCASE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLCASE, "SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}","Usage: SET SQLC[ASE] {MIX[ED] | LO[WER] | UP[PER]}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_SCAN, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SCAN, "SET SCAN {ON|OFF}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLCONTINUE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLCONTINUE, "SET SQLCO[NTINUE] {> | text}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLNUMBER, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLNUMBER, "SET SQLN[UMBER] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLPLUSCOMPATIBILITY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLPLUSCOMPATIBILITY, "SET SQLPLUSCOMPAT[IBILITY] {text}","Usage: SET SQLPLUSCOMPAT[IBILITY] version.release.[update]", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLPREFIX, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLPREFIX, "SET SQLPRE[FIX] {# | c}", false)},
            { OracleSQLPlusStmtSubType.G_S_SET_SQLPROMPT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLPROMPT, "SET SQLP[ROMPT] {SQL> | text}", "Usage: SET SQLP[ROMPT] {SQL> | text}" , false) },
            { OracleSQLPlusStmtSubType.G_S_SET_SQLTERMINATOR, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SQLTERMINATOR, "SET SQLT[ERMINATOR] { ON | OFF|   c }","Usage: SET SQLT[ERMINATOR] {; | c | ON | OFF}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_STATEMENTCACHE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_STATEMENTCACHE, "SET STATEMENTCACHE  {text}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_SUFFIX, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_SUFFIX, "SET SUF[FIX] {SQL | text}","SET SUF[FIX] {SQL | text}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_TAB, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_TAB, "SET TAB {ON | OFF}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_TERM, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_TERM, "SET TERM[OUT] {ON | OFF}", false ) },
            { OracleSQLPlusStmtSubType.G_S_SET_TIME, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_TIME, "SET TI[ME] {ON | OFF}", "Usage: SET TI[ME] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_TIMING, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_TIMING, "SET TIMI[NG] {ON | OFF}", "Usage: SET TIMI[NG] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_TRIM, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_TRIM, "SET TRIM[OUT] {ON | OFF}",true) },
            { OracleSQLPlusStmtSubType.G_S_SET_TRIMS, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_TRIMS, "SET TRIMS[POOL] {ON | OFF}",true) },
            { OracleSQLPlusStmtSubType.G_S_SET_UNDERLINE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_UNDERLINE, "SET UND[ERLINE] {- | c | ON | OFF}", false) },
            { OracleSQLPlusStmtSubType.G_S_SET_VERIFY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_VERIFY, "SET VER[IFY] {ON | OFF}", "Usage: SET VER[IFY] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_WRAP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_WRAP, "SET WRA[P] {ON | OFF}", "Usage: SET WRA[P] {ON | OFF}", true) },
            { OracleSQLPlusStmtSubType.G_S_SET_XMLOPTIMIZATIONCHECK, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_XMLOPTIMIZATIONCHECK, "SET XMLOPT[IMIZATIONCHECK] {ON|OFF}", "Usage: SET XMLOPT[IMIZATIONCHECK] {ON | OFF}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_XQUERY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_XQUERY, "SET XQUERY [CONTEXT {text}] [NODE {BYVALUE | BYREFERENCE | DEFAULT}]  [ORDERING {UNORDERED | ORDERED | DEFAULT}] [BASEURI {text}]", "Usage: SET XQUERY {BASEURI text | CONTEXT text | NODE {BYVALUE | BYREFERENCE | DEFAULT} | ORDERING {UNORDERED | ORDERED | DEFAULT}}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_XQUERY_BASEURI, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_BASEURI, "SET XQUERY BASEURI {text}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_XQUERY_CONTEXT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_CONTEXT, "SET XQUERY CONTEXT {text}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_XQUERY_NODE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_NODE, "SET XQUERY NODE {BYVALUE | BYREFERENCE | DEFAULT}", true)},
            { OracleSQLPlusStmtSubType.G_S_SET_XQUERY_ORDERING, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SET_XQUERY_ORDERING, "SET XQUERY ORDERING {UNORDERED | ORDERED | DEFAULT}", true)}
            };

            // The final table. The SET entries go in first, then the top-level commands, then the
            // SET, SHOW and VARIABLE containers that are marked for detection.
            Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer> AllCommandSyntaxMap = new Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer>();
            // Copies every SET entry into the final table under the same key, so each SET subtype
            // has exactly one entry there.
            foreach (KeyValuePair<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer> kvp in repo)
            {
                // kvp.Value must be a class instance, since changing a member of a struct returned
                // from KeyValuePair would not compile. So this changes the very object that is
                // added next. It also overwrites the G_S_SET_FEEDBACK category set in that entry's
                // initializer with G_S_SET. From then on, that entry reaches MatcherSetFeedback
                // only through its ParserStatementSubType.
                kvp.Value.Category = OracleSQLPlusStmtSubType.G_S_SET;
                AllCommandSyntaxMap.Add(kvp.Key, kvp.Value);
            }

            // Top-level commands are added with the subtype, syntax and boolean constructor.
            // Nothing here assigns their Category or RunUnsuportedCommandDetection, so those
            // values come from the constructor alone.
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_ACCEPT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_ACCEPT, "ACC[EPT]", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_APPEND, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_APPEND, "A[PPEND]",  true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_ATTRIBUTE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_ATTRIBUTE, "ATTR[IBUTE]" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_ARCHIVE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_ARCHIVE, "ARCHIVE LOG", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_AT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_AT, "@", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_ATNESTED, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_ATNESTED, "@@",  true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_BREAK, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_BREAK , "BRE[AK]", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_BTITLE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_BTITLE, "BTI[TLE]" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_CHANGE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_CHANGE , "C[HANGE]", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_CLEAR, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_CLEAR , "CL[EAR]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_COMPUTE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_COMPUTE , "COMP[UTE]", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_CONNECT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_CONNECT , "CONN[ECT]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_COLUMN, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_COLUMN, "COL[UMN]", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_PAUSE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_PAUSE , "PAU[SE]" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_HISTORY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_HISTORY , "HIST[ORY]", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_HOST, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_HOST , "HO[ST]" ,  false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_GET, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_GET , "GET", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_HELP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_HELP , "HELP", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_COPY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_COPY , "COPY",  false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_DEFINE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_DEFINE, "DEF[INE]", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_DEL_PLUS, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_DEL_PLUS, "DEL", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_DESCRIBE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_DESCRIBE , "DESC[RIBE]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_DISCONNECT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_DISCONNECT , "DISC[ONNECT]",  true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_EXECUTE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_EXECUTE , "EXEC[UTE]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_EXIT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_EXIT , "EXIT", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_EDIT,  new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_EDIT , "ED[IT]" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_INPUT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_INPUT , "I[NPUT]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_LIST,  new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_LIST , "L[IST]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_PRINT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_PRINT , "PRI[NT]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_PROMPT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_PROMPT , "PRO[MPT]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_PWORD, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_PWORD , "PASSW[ORD]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_QUIT, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_QUIT , "QUIT" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_REPFOOTER, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_REPFOOTER , "REPF[OOTER]" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_REPHEADER, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_REPHEADER , "REPH[EADER]"  , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_RUN, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_RUN , "R[UN]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_SAVE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SAVE , "SAV[E]" , true));

            // The generic SET container is built from syntax text alone, with no subtype argument,
            // and is then put in category G_S_SET and marked for detection. In the known-subtype
            // branch of ValidateCommandSupported this makes the matcher's answer decide the result
            // instead of Supported. GetMatcher gives it MatcherSetComposite unless its
            // ParserStatementSubType is itself a key of MatcherRepos.
            OracleSQLPlusCommandContainer setContainer = new OracleSQLPlusCommandContainer("SET", false);
            setContainer.Category = OracleSQLPlusStmtSubType.G_S_SET;
            setContainer.RunUnsuportedCommandDetection = true;
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_SET, setContainer);

            // SHOW is set up the same way as SET, under category G_S_SHOW, which GetMatcher maps
            // to MatcherShow.
            OracleSQLPlusCommandContainer showContainer = new OracleSQLPlusCommandContainer("SHO[W]", false);
            showContainer.Category = OracleSQLPlusStmtSubType.G_S_SHOW;
            showContainer.RunUnsuportedCommandDetection = true;
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_SHOW, showContainer);

            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_SLASH, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SLASH , "/", true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_SHUTDOWN, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SHUTDOWN , "SHUTDOWN", false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_STARTUP, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_STARTUP , "STARTUP",  false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_RECOVER, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_RECOVER , "RECOVER" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_SPOOL, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_SPOOL , "SPO[OL]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_START, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_START , "STA[RT]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_STORE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_STORE, "STORE", true) );
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_TIMING, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_TIMING , "TIMI[NG]" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_TTITLE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_TTITLE , "TTI[TLE]" , false));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_UNDEFINE, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_UNDEFINE , "UNDEF[INE]" , true));

            // VARIABLE keeps its own subtype as Category and is marked for detection. Its Category
            // alone lets GetMatcher return MatcherVariable unless its ParserStatementSubType names
            // another MatcherRepos key.
            OracleSQLPlusCommandContainer variableContainer = new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_VARIABLE ,  "VAR[IABLE]" , false);
            variableContainer.Category = OracleSQLPlusStmtSubType.G_S_VARIABLE;
            variableContainer.RunUnsuportedCommandDetection = true;
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_VARIABLE, variableContainer);

            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_WHENEVER, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_WHENEVER , "WHENEVER" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_XQUERY, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_XQUERY , "XQUERY" , true));
            AllCommandSyntaxMap.Add(OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS, new OracleSQLPlusCommandContainer(OracleSQLPlusStmtSubType.G_S_ROLLBACK_PLUS , "ROLL[BACK]", false) );

            // Assigns the finished table through the private setter.
            OracleSQLPlusUnsupportedCommandHandler.AllCommandSyntaxMap = AllCommandSyntaxMap;
        }

        /// <summary>
        /// Process-wide map from statement subtype to its container. The private setter keeps
        /// replacement inside this class, but callers receive the mutable Dictionary object itself.
        /// </summary>
        public static Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer> AllCommandSyntaxMap { get; private set; } = new Dictionary<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer>();

        /// <summary>
        /// Checks one parsed statement. It calls
        /// OracleSQLPlusHelper.RaiseUnkownOrUnSupportedCommandException with true when a table
        /// entry identifies the command as unsupported. It passes false when no entry exists for
        /// the subtype, or when an unknown subtype has no CommandLogic. Compound statements are
        /// checked child by child through recursion.
        /// </summary>
        public void ValidateCommandSupported(OracleSQLPlusSQLCommand stmtProperties)
        {
            // Null statements, statements of other types and both comment subtypes get no check
            // and return without any effect.
            if (stmtProperties != null && stmtProperties.StmtType == OracleSQLPlusStmtType.G_C_SQLPLUS
                     && stmtProperties.StmtSubType != OracleSQLPlusStmtSubType.G_S_COMMENT_PLUS
                     && stmtProperties.StmtSubType != OracleSQLPlusStmtSubType.G_S_COMMENT_SQL)
            {
                try
                {
                    // OrigSQL is the text that is tokenized for matching, while ModifiedSQL is the
                    // text handed to the exception helper.
                    string orignialSQL = stmtProperties.OrigSQL;
                    string modifiedSql = stmtProperties.ModifiedSQL;

                    // Tokens are produced before any branch is chosen. An exception from the lexer
                    // goes to the catch below and is rethrown like any other.
                    List<LexerToken> tokens = LexerToken.parse(orignialSQL);
                    // The parser could not name this command, so the text is tried against every
                    // entry in the table.
                    if (stmtProperties.StmtSubType == OracleSQLPlusStmtSubType.G_S_SET_UNKNOWN || stmtProperties.StmtSubType == OracleSQLPlusStmtSubType.G_S_UNKNOWN)
                    {
                        // Both paths below first require Supported to be false, so entries with
                        // Supported true are never matched against the tokens in this loop.
                        foreach (KeyValuePair<OracleSQLPlusStmtSubType, OracleSQLPlusCommandContainer> kvp in AllCommandSyntaxMap)
                        {
                            // A new handler for each entry; it carries no state and only gives
                            // access to IsUnsupported.
                            OracleSQLPlusUnsupportedCommandHandler unsupportedCommandHandlerSet = new OracleSQLPlusUnsupportedCommandHandler();
                            if (kvp.Value.RunUnsuportedCommandDetection == false)
                            {
                                // Supported is tested first, so the matcher runs only for entries
                                // flagged as not supported. Example: an entry with Supported false
                                // whose matcher returns true as Item1 causes modifiedSql to be
                                // reported as unsupported.
                                if (kvp.Value.Supported == false && unsupportedCommandHandlerSet.IsUnsupported(tokens, kvp.Value))
                                {
                                    OracleSQLPlusHelper.RaiseUnkownOrUnSupportedCommandException(modifiedSql, true);
                                }
                            }
                            else if( kvp.Value.Supported == false)
                            {
                                unsupportedCommandHandlerSet.IsUnsupported(tokens, kvp.Value);
                            }
                        }
                        // No entry reported the text as unsupported. An unknown statement that has
                        // no CommandLogic is then reported as unknown with false. One that has
                        // CommandLogic leaves this branch without a report.
                        if (stmtProperties.CommandLogic == null)
                        {
                            OracleSQLPlusHelper.RaiseUnkownOrUnSupportedCommandException(modifiedSql, false);
                        }
                    }
                    else if (stmtProperties.StmtSubType == OracleSQLPlusStmtSubType.G_S_COMPOUND_STATEMENT && stmtProperties is OracleSQLPlusSQLCompoundCommand)
                    {
                        // The is-check in the condition ensures this as-cast produces a non-null
                        // compound command.
                        OracleSQLPlusSQLCompoundCommand compoundCommand = stmtProperties as OracleSQLPlusSQLCompoundCommand;
                        // Children are validated in order, and the first child whose check throws
                        // stops the loop. The exception passes through the child's own catch and
                        // then through this call's catch. If it is an unsupported-command
                        // exception, both the child and the compound get Unsupported and
                        // UnsupportedReason set.
                        foreach(OracleSQLPlusSQLCommand commandProperties in compoundCommand.Commands)
                        {
                            ValidateCommandSupported(commandProperties);
                        }
                    }
                    else
                    {
                        // The known subtype looks up its own container; a subtype missing from the
                        // table gives null.
                        OracleSQLPlusCommandContainer syntaxContainer = AllCommandSyntaxMap.ContainsKey(stmtProperties.StmtSubType) ? AllCommandSyntaxMap[stmtProperties.StmtSubType] : null;

                        if (syntaxContainer != null)
                        {
                            // Remains false for containers without detection, so only Supported
                            // decides for them in the test below.
                            bool isUnsupported = false;

                            // For containers marked for detection, the matcher chosen by
                            // GetMatcher decides whether these tokens form an unsupported use of
                            // the command.
                            if (syntaxContainer.RunUnsuportedCommandDetection)
                            {
                                OracleSQLPlusUnsupportedCommandHandler unsupportedCommandHandler = new OracleSQLPlusUnsupportedCommandHandler();
                                isUnsupported = unsupportedCommandHandler.IsUnsupported(tokens, syntaxContainer);
                            }

                            // With detection off, the command is unsupported exactly when
                            // Supported is false. With detection on, it is unsupported exactly
                            // when the matcher returned true, whatever Supported holds. Example:
                            // detection on, Supported false and a matcher result of false lets the
                            // command pass.
                            if ((!syntaxContainer.Supported && !syntaxContainer.RunUnsuportedCommandDetection) || isUnsupported)
                            {
                                OracleSQLPlusHelper.RaiseUnkownOrUnSupportedCommandException(modifiedSql, true);
                            }
                        }
                        else
                        {
                            // The subtype has no entry in the table, so it is reported as unknown
                            // with false.
                            OracleSQLPlusHelper.RaiseUnkownOrUnSupportedCommandException(modifiedSql, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only exceptions that OracleSQLPlusHelper.IsUnsupportedCommand recognises
                    // mark the statement, and the exception object is stored as the reason. Any
                    // other exception leaves the flags untouched.
                    if (OracleSQLPlusHelper.IsUnsupportedCommand(ex))
                    {
                        stmtProperties.Unsupported = true;
                        stmtProperties.UnsupportedReason = ex;
                    }
                    // The bare throw rethrows the same exception with its original stack trace, so
                    // every exception, recognised or not, still reaches the caller after marking.
                    throw;
                }
            }
        }

        /// <summary>
        /// Takes only the first element of the matcher's tuple result. The container's Syntax
        /// string is passed to the matcher together with the tokens.
        /// </summary>
        public bool IsUnsupported(List<LexerToken> tokens, OracleSQLPlusCommandContainer syntaxContainer)
        {
            return GetMatcher(syntaxContainer).Unsupported(tokens, syntaxContainer.Syntax).Item1;
        }

        /// <summary>
        /// Maps a subtype to a factory for its matcher. Every lookup invokes the factory, so each
        /// GetMatcher call returns a new matcher instance.
        /// </summary>
        static Dictionary<OracleSQLPlusStmtSubType, Func<IUnsupportedMatcher>> MatcherRepos;
        /// <summary>
        /// Picks a matcher in priority order. A ParserStatementSubType key comes first, then a
        /// Category key, with G_S_SET plus detection diverted to MatcherSetComposite. MatcherNormal
        /// is the fallback.
        /// </summary>
        static IUnsupportedMatcher GetMatcher(OracleSQLPlusCommandContainer syntaxContainer)
        {
            // Filled on the first call to GetMatcher. Because the field is static, all later calls
            // reuse the same four entries.
            if (MatcherRepos == null)
            {
                MatcherRepos = new Dictionary<OracleSQLPlusStmtSubType, Func<IUnsupportedMatcher>>();
                MatcherRepos.Add(OracleSQLPlusStmtSubType.G_S_SHOW, () => { return new MatcherShow(); });
                MatcherRepos.Add(OracleSQLPlusStmtSubType.G_S_SET, () => { return new MatcherSet(); });
                MatcherRepos.Add(OracleSQLPlusStmtSubType.G_S_SET_FEEDBACK, () => { return new MatcherSetFeedback(); });
                MatcherRepos.Add(OracleSQLPlusStmtSubType.G_S_VARIABLE, () => { return new MatcherVariable(); });
            }

            // An exact subtype match takes priority over the category. Example: a container whose
            // ParserStatementSubType is G_S_SET_FEEDBACK gets MatcherSetFeedback here, although
            // its Category was overwritten to G_S_SET.
            if (MatcherRepos.ContainsKey(syntaxContainer.ParserStatementSubType))
            {
                return MatcherRepos[syntaxContainer.ParserStatementSubType]();
            }
            else if (MatcherRepos.ContainsKey(syntaxContainer.Category))
            {
                // A SET-category container marked for detection gets the composite matcher instead
                // of MatcherSet. Example: a SET sub-option without detection and without a
                // matching ParserStatementSubType falls through to the G_S_SET factory and gets
                // MatcherSet.
                if (syntaxContainer.Category == OracleSQLPlusStmtSubType.G_S_SET && syntaxContainer.RunUnsuportedCommandDetection)
                {
                    return new MatcherSetComposite();
                }
                return MatcherRepos[syntaxContainer.Category]();
            }
            // Reached when neither ParserStatementSubType nor Category is G_S_SHOW, G_S_SET,
            // G_S_SET_FEEDBACK or G_S_VARIABLE, as for top-level commands given no such Category.
            return new MatcherNormal();
        }
    }
    #endregion
}
