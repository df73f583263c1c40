/*
 * Keeps the SQL*Plus session settings in one dictionary that maps each setting's Name to the
 * object that holds it. The constructor fills the dictionary once with SET and WHENEVER command
 * objects plus a few plain value holders. Typed properties read and replace entries by fixed keys.
 * GetVariable resolves user text to an entry, first by exact upper-case key and then by each
 * entry's keyword regex, and GetVariables returns a snapshot list. The path settings, the nesting
 * depth, User and Edition live in separate fields, so name lookups never reach them.
 */
using System.Collections.Generic;
using Oracle.VsDevTools.ManagedSqlPlus.Commands;

namespace Oracle.VsDevTools.ManagedSqlPlus
{
    internal class OracleSQLPlusSystemVariableManager
    {
        #region Public Properties

        /// <summary>
        /// Starts as an empty string from the constructor, not null. Like SQLPLUSSTARTPATH, it is
        /// only stored here.
        /// </summary>
        public string SQLPLUSPATH
        {
            get { return m_SQLPLUSPATH; }
            set { m_SQLPLUSPATH = value; }
        }

        public string SQLPLUSSTARTPATH
        {
            get { return m_SQLPLUSSTARTPATH; }
            set { m_SQLPLUSSTARTPATH = value; }
        }

        /// <summary>
        /// The constructor sets this to 20. This class only stores the limit and does not check any
        /// nesting against it.
        /// </summary>
        public int MaximumNestedScriptDepth
        {
            get { return m_MaximumScriptNestingDepth; }
            set { m_MaximumScriptNestingDepth = value; }
        }

        #endregion

        #region Fields

        private string m_SQLPLUSPATH;
        private string m_SQLPLUSSTARTPATH;
        private int m_MaximumScriptNestingDepth;

        #endregion

        #region Variables

        /// <summary>
        /// Keys are the Name each object reported when it was added. The default comparer is
        /// ordinal and case-sensitive, so "ECHO" and "echo" would be separate keys.
        /// </summary>
        private Dictionary<string, OracleSQLPlusISystemVariable> m_Variables = new Dictionary<string, OracleSQLPlusISystemVariable>();

        #region SET & WHENEVER commands

        /// <summary>
        /// All the keyed accessors follow this pattern. The getter uses the dictionary indexer, so
        /// it throws KeyNotFoundException unless an entry with exactly this key exists. The setter
        /// adds or replaces under the fixed key whatever the new object's Name is, so after a set
        /// the key and the stored object's Name can differ.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_AUTOCOMMIT
        {
            get { return m_Variables["AUTOCOMMIT"]; }
            set { m_Variables["AUTOCOMMIT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SERVEROUTPUT
        {
            get { return m_Variables["SERVEROUTPUT"]; }
            set { m_Variables["SERVEROUTPUT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_AUTOTRACE
        {
            get { return m_Variables["AUTOTRACE"]; }
            set { m_Variables["AUTOTRACE"] = value; }
        }

        /// <summary>
        /// SPOOL and the WHENEVER accessors drop the SET_ prefix in the property name, but their
        /// keys are still the bare words.
        /// </summary>
        public OracleSQLPlusISystemVariable SPOOL
        {
            get { return m_Variables["SPOOL"]; }
            set { m_Variables["SPOOL"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_ECHO
        {
            get { return m_Variables["ECHO"]; }
            set { m_Variables["ECHO"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_WRAP
        {
            get { return m_Variables["WRAP"]; }
            set { m_Variables["WRAP"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_FEEDBACK
        {
            get { return m_Variables["FEEDBACK"]; }
            set { m_Variables["FEEDBACK"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_NULL
        {
            get { return m_Variables["NULL"]; }
            set { m_Variables["NULL"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_LINE_SIZE
        {
            get { return m_Variables["LINESIZE"]; }
            set { m_Variables["LINESIZE"] = value; }
        }

        /// <summary>
        /// The constructor passes "SQLERROR" and "OSERROR" when it builds the two whenever
        /// commands. These accessors find them only if those objects report exactly those strings
        /// as their Name.
        /// </summary>
        public OracleSQLPlusISystemVariable WHENEVER_SQLERROR
        {
            get { return m_Variables["SQLERROR"]; }
            set { m_Variables["SQLERROR"] = value; }
        }

        public OracleSQLPlusISystemVariable WHENEVER_OSERROR
        {
            get { return m_Variables["OSERROR"]; }
            set { m_Variables["OSERROR"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_DEFINE
        {
            get { return m_Variables["DEFINE"]; }
            set { m_Variables["DEFINE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_ESCAPE
        {
            get { return m_Variables["ESCAPE"]; }
            set { m_Variables["ESCAPE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_TIMING
        {
            get { return m_Variables["TIMING"]; }
            set { m_Variables["TIMING"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_PAGESIZE
        {
            get { return m_Variables["PAGESIZE"]; }
            set { m_Variables["PAGESIZE"] = value; }
        }

        /// <summary>
        /// NUMWIDTH and LONG take their keys from shared constants rather than literals, but the
        /// same exact-key rule applies.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_NUMWIDTH
        {
            get { return m_Variables[OracleSQLPlusConstants.NUMWIDTH]; }
            set { m_Variables[OracleSQLPlusConstants.NUMWIDTH] = value; }
        }

        public OracleSQLPlusISystemVariable SET_LONG
        {
            get { return m_Variables[OracleSQLPlusConstants.LONG]; }
            set { m_Variables[OracleSQLPlusConstants.LONG] = value; }
        }

        public OracleSQLPlusISystemVariable SET_EXITCOMMIT
        {
            get { return m_Variables["EXITCOMMIT"]; }
            set { m_Variables["EXITCOMMIT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_VERIFY
        {
            get { return m_Variables["VERIFY"]; }
            set { m_Variables["VERIFY"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_TIME
        {
            get { return m_Variables["TIME"]; }
            set { m_Variables["TIME"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_LOBOFFSET
        {
            get { return m_Variables["LOBOFFSET"]; }
            set { m_Variables["LOBOFFSET"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_TERMOUT
        {
            get { return m_Variables["TERMOUT"]; }
            set { m_Variables["TERMOUT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_COLSEP
        {
            get { return m_Variables["COLSEP"]; }
            set { m_Variables["COLSEP"] = value; }
        }

        /// <summary>
        /// The property name and the key differ here: SET_COL_HEADING reads "HEADING".
        /// </summary>
        public OracleSQLPlusISystemVariable SET_COL_HEADING
        {
            get { return m_Variables["HEADING"]; }
            set { m_Variables["HEADING"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_ARRAYSIZE
        {
            get { return m_Variables["ARRAYSIZE"]; }
            set { m_Variables["ARRAYSIZE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_AUTOPRINT
        {
            get { return m_Variables["AUTOPRINT"]; }
            set { m_Variables["AUTOPRINT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_RECSEPCHAR
        {
            get { return m_Variables["RECSEPCHAR"]; }
            set { m_Variables["RECSEPCHAR"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_RECSEP
        {
            get { return m_Variables["RECSEP"]; }
            set { m_Variables["RECSEP"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_INSTANCE
        {
            get { return m_Variables["INSTANCE"]; }
            set { m_Variables["INSTANCE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_APPINFO
        {
            get { return m_Variables["APPINFO"]; }
            set { m_Variables["APPINFO"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_COPYCOMMIT
        {
            get { return m_Variables["COPYCOMMIT"]; }
            set { m_Variables["COPYCOMMIT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_COPYTYPECHECK
        {
            get { return m_Variables["COPYTYPECHECK"]; }
            set { m_Variables["COPYTYPECHECK"] = value; }
        }

        public OracleSQLPlusISystemVariable XQUERY_SETTINGS
        {
            get { return m_Variables["XQUERY"]; }
            set { m_Variables["XQUERY"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLCASE
        {
            get { return m_Variables["SQLCASE"]; }
            set { m_Variables["SQLCASE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SUFFIX
        {
            get { return m_Variables["SUFFIX"]; }
            set { m_Variables["SUFFIX"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_ESCCHAR
        {
            get { return m_Variables["ESCCHAR"]; }
            set { m_Variables["ESCCHAR"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLBLANKLINES
        {
            get { return m_Variables["SQLBLANKLINES"]; }
            set { m_Variables["SQLBLANKLINES"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLTERMINATOR
        {
            get { return m_Variables["SQLTERMINATOR"]; }
            set { m_Variables["SQLTERMINATOR"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_BLOCKTERMINATOR
        {
            get { return m_Variables["BLOCKTERMINATOR"]; }
            set { m_Variables["BLOCKTERMINATOR"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SHOWMODE
        {
            get { return m_Variables["SHOWMODE"]; }
            set { m_Variables["SHOWMODE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_FLAGGER
        {
            get { return m_Variables["FLAGGER"]; }
            set { m_Variables["FLAGGER"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_ERRORLOGGING
        {
            get { return m_Variables["ERRORLOGGING"]; }
            set { m_Variables["ERRORLOGGING"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_COLINVISIBLE
        {
            get { return m_Variables["COLINVISIBLE"]; }
            set { m_Variables["COLINVISIBLE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_XMLOPTIMIZATIONCHECK
        {
            get { return m_Variables["XMLOPTIMIZATIONCHECK"]; }
            set { m_Variables["XMLOPTIMIZATIONCHECK"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_DESCRIBE
        {
            get { return m_Variables["DESCRIBE"]; }
            set { m_Variables["DESCRIBE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLNUMBER
        {
            get { return m_Variables["SQLNUMBER"]; }
            set { m_Variables["SQLNUMBER"] = value; }
        }

        /// <summary>
        /// The key is lower case, so the accessor needs an entry stored under exactly "markup".
        /// GetVariable's first check upper-cases its input and so never reaches this key directly;
        /// it depends on the regex scan.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_MARKUP
        {
            get { return m_Variables["markup"]; }
            set { m_Variables["markup"] = value; }
        }

        /// <summary>
        /// SET_TRIM reads "TRIMOUT", while SET_TRIMS further down reads "TRIMSPOOL".
        /// </summary>
        public OracleSQLPlusISystemVariable SET_TRIM
        {
            get { return m_Variables["TRIMOUT"]; }
            set { m_Variables["TRIMOUT"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLCONTINUE
        {
            get { return m_Variables["SQLCONTINUE"]; }
            set { m_Variables["SQLCONTINUE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_UNDERLINE
        {
            get { return m_Variables["UNDERLINE"]; }
            set { m_Variables["UNDERLINE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_LONG_CHUNK_SIZE
        {
            get { return m_Variables["LONGCHUNKSIZE"]; }
            set { m_Variables["LONGCHUNKSIZE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLPLUS_COMPATIBILITY
        {
            get { return m_Variables["SQLPLUSCOMPATIBILITY"]; }
            set { m_Variables["SQLPLUSCOMPATIBILITY"] = value; }
        }

        /// <summary>
        /// Returns the entry for user text such as "ECHO" or "ECHO ON", or null when nothing
        /// matches. An exact key is tried first, then every entry's keyword regex.
        /// </summary>
        internal OracleSQLPlusISystemVariable GetVariable(string variableName)
        {
            OracleSQLPlusISystemVariable var = null;

            // Trimming and upper-casing make " echo " hit the key "ECHO". A null variableName
            // throws here, before any lookup.
            if (m_Variables.ContainsKey(variableName.Trim().ToUpperInvariant()))
            {
                return m_Variables[variableName.Trim().ToUpperInvariant()];
            }

            // Candidates are visited in the dictionary's enumeration order and the first match
            // wins. Overlapping keyword patterns therefore resolve by that order, not by the best
            // fit.
            foreach (OracleSQLPlusISystemVariable candidate in m_Variables.Values)
            {
                // The keyword must start the text or follow whitespace, and must end at whitespace
                // or at the end after optional spaces. So "ECHO ON" matches the keyword ECHO, but
                // "XECHO" does not. The original untrimmed text is tested here, not the
                // upper-cased form.
                if (OracleSQLPlusHelper.IsMatch("(^|(\\s+))" + candidate.GetKeywordRegex() + "((\\s+)|(\\s*$))", variableName))
                {
                    var = candidate;
                    break;
                }
            }

            // null reaches the caller whenever neither the exact key nor any keyword regex
            // matched.
            return var;
        }

        /// <summary>
        /// User and Edition are kept outside the dictionary, stay null until assigned, and are not
        /// seen by GetVariable or GetVariables.
        /// </summary>
        public OracleSQLPlusISystemVariable User
        {
            get { return m_User; }
            set { m_User = value; }
        }
        public OracleSQLPlusISystemVariable Edition
        {
            get { return m_Edition; }
            set { m_Edition = value; }
        }
        public OracleSQLPlusISystemVariable SET_TRIMS
        {
            get { return m_Variables["TRIMSPOOL"]; }
            set { m_Variables["TRIMSPOOL"] = value; }
        }

        /// <summary>
        /// Builds a new list on each call, so adding to or removing from it leaves the dictionary
        /// unchanged. The variable objects themselves are shared with the manager.
        /// </summary>
        internal List<OracleSQLPlusISystemVariable> GetVariables()
        {
            return new List<OracleSQLPlusISystemVariable>(m_Variables.Values);
        }

        /// <summary>
        /// Exact, case-sensitive lookup without trimming. Unlike GetVariable, a missing name throws
        /// KeyNotFoundException instead of returning null.
        /// </summary>
        internal OracleSQLPlusISystemVariable GetVariableByFullName(string VariableName)
        {
            return m_Variables[VariableName];
        }

        #endregion

        #endregion

        #region Private Variables

        private OracleSQLPlusISystemVariable m_User;
        private OracleSQLPlusISystemVariable m_Edition;

        #endregion
        /// <summary>
        /// SQLPROMPT sits outside the regions above but follows the same exact-key get and set
        /// rule.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_SQLPROMPT
        {
            get { return m_Variables["SQLPROMPT"]; }
            set { m_Variables["SQLPROMPT"] = value; }
        }

        /// <summary>
        /// "Concat" is mixed case, so the same case rule as "markup" applies. An entry stored under
        /// "CONCAT" would not be found by this accessor.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_CONCAT
        {
            get { return m_Variables["Concat"]; }
            set { m_Variables["Concat"] = value; }
        }

        #region constructor

        /// <summary>
        /// Sets the defaults, then registers every setting object. session goes only to the
        /// commands that take it, such as WHENEVER, SERVEROUTPUT, AUTOTRACE, SPOOL and DESCRIBE.
        /// </summary>
        public OracleSQLPlusSystemVariableManager(OracleSQLPlusSession session)
        {
            SQLPLUSPATH = string.Empty;
            SQLPLUSSTARTPATH = string.Empty;
            // Default limit of 20 nested scripts; callers can change it later through the
            // property.
            MaximumNestedScriptDepth = 20;

            OracleSQLPlusISystemVariable variable = null;

            //SET VARIABLES

            //Set Error Variables
            variable = new OracleSQLPlusWheneverCommand("SQLERROR", session, new OracleSQLPlusContinueCommand(session, OracleSQLPlusWheneverCommandAction.NONE));
            // Dictionary.Add throws ArgumentException on a duplicate key, so every object added in
            // this constructor must report a distinct Name. Both WHENEVER settings start with a
            // continue command whose action is NONE.
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusWheneverCommand("OSERROR", session, new OracleSQLPlusContinueCommand(session, OracleSQLPlusWheneverCommandAction.NONE));
            m_Variables.Add(variable.Name, variable);

            // Each object is added under its own Name. The keyed properties find it only when that
            // Name equals their literal or constant.
            variable = new OracleSQLPlusSetAutocommitCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetServerOutputCommand(session);
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetAutotraceCommand(session);
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSpoolCommand(session);
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetEchoCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetWrapCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetFeedbackCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetNULLCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetLineSizeCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetDefineCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetTimingCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetEscapeCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetLongCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetExitcommitCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetVerifyCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetTimeCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetLOBOffsetCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetTermoutCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetColSepCommand();
            m_Variables.Add(variable.Name, variable);

            // SQLPROMPT is registered here among the SET commands, while its accessor is declared
            // later in the class.
            variable = new OracleSQLPlusSetSQLPromptCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetHeadingCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetArraySizeCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetAutoPrintCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetRecsepCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetAppInfoCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetXQueryCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetSQLCaseCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetSuffixCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetEscCharCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetShowModeCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetSQLBlanklinesCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetSQLTerminatorCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetBlockTerminatorCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetFlaggerCommand();
            m_Variables.Add(variable.Name, variable);

            // The Concat command is added under its own Name. SET_CONCAT reads the key "Concat",
            // so the two must agree exactly, including case.
            variable = new OracleSQLPlusSetConcatCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetErrorLoggingCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetColInvisibleCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetXMLOptimizationCheckCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetDescribeCommand(session);
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetMarkupCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetSQLNumberCommand();
            m_Variables.Add(variable.Name, variable);

            // TRIMSPOOL and TRIMOUT are separate objects, reached through SET_TRIMS and SET_TRIM
            // respectively.
            variable = new OracleSQLPlusSetTrimSpoolCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetTrimOutCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetUnderlineCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetInstanceCommand();
            m_Variables.Add(variable.Name, variable);

            //Other Variables
            variable = new OracleSQLPlusSystemVariable(OracleSQLPlusConstants.SQLCODE, "0");
            // SQLCODE, SQLPNO and SQLLNO are plain holders with the starting values "0", "1" and
            // "0". They have no format string, so their ToString uses the helper message.
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSystemVariable(OracleSQLPlusConstants.SQLPNO, "1");
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSystemVariable(OracleSQLPlusConstants.SQLLNO, "0");
            m_Variables.Add(variable.Name, variable);

            // BREAK and COMPUTE are also kept in the dictionary, so GetVariable and GetVariables
            // see them alongside the SET settings.
            variable = new OracleSQLPlusBreakCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusComputeCommand();
            m_Variables.Add(variable.Name, variable);

            // The SQLPREFIX, CMDSEP and HEADSEP commands are added last and are reached through
            // the accessors at the end of the class.
            variable = new OracleSQLPlusSetSQLPrefixCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetCmdsepCommand();
            m_Variables.Add(variable.Name, variable);

            variable = new OracleSQLPlusSetHeadSepCommand();
            m_Variables.Add(variable.Name, variable);
        }

        #endregion

        #region Column Commands

        /// <summary>
        /// These keys come from constants. A getter here works only if some object with that exact
        /// Name was added by the constructor or placed earlier through a setter.
        /// </summary>
        public OracleSQLPlusISystemVariable REPHEADER
        {
            get { return m_Variables[OracleSQLPlusConstants.REPHEADER]; }
            set { m_Variables[OracleSQLPlusConstants.REPHEADER] = value; }
        }

        public OracleSQLPlusISystemVariable REPFOOTER
        {
            get { return m_Variables[OracleSQLPlusConstants.REPFOOTER]; }
            set { m_Variables[OracleSQLPlusConstants.REPFOOTER] = value; }
        }

        public OracleSQLPlusISystemVariable TTITLE
        {
            get { return m_Variables[OracleSQLPlusConstants.TTITLE]; }
            set { m_Variables[OracleSQLPlusConstants.TTITLE] = value; }
        }

        public OracleSQLPlusISystemVariable BTITLE
        {
            get { return m_Variables[OracleSQLPlusConstants.BTITLE]; }
            set { m_Variables[OracleSQLPlusConstants.BTITLE] = value; }
        }

        #endregion

        #region Other

        /// <summary>
        /// Assigning SQLCODE, SQLPNO or SQLLNO replaces the whole holder object. Changing only the
        /// stored number means setting Value on the object this getter returns.
        /// </summary>
        public OracleSQLPlusISystemVariable SQLCODE
        {
            get { return m_Variables[OracleSQLPlusConstants.SQLCODE]; }
            set { m_Variables[OracleSQLPlusConstants.SQLCODE] = value; }
        }

        public OracleSQLPlusISystemVariable SQLPNO
        {
            get { return m_Variables[OracleSQLPlusConstants.SQLPNO]; }
            set { m_Variables[OracleSQLPlusConstants.SQLPNO] = value; }
        }

        public OracleSQLPlusISystemVariable SQLLNO
        {
            get { return m_Variables[OracleSQLPlusConstants.SQLLNO]; }
            set { m_Variables[OracleSQLPlusConstants.SQLLNO] = value; }
        }

        public OracleSQLPlusISystemVariable BREAK
        {
            get { return m_Variables[OracleSQLPlusConstants.BREAK]; }
            set { m_Variables[OracleSQLPlusConstants.BREAK] = value; }
        }

        /// <summary>
        /// NEWPAGE and EMBEDDED use literal keys and follow the same rule: the getter throws unless
        /// an entry under that exact key exists.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_NEWPAGE
        {
            get { return m_Variables["NEWPAGE"]; }
            set { m_Variables["NEWPAGE"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_EMBEDDED
        {
            get { return m_Variables["EMBEDDED"]; }
            set { m_Variables["EMBEDDED"] = value; }
        }

        /// <summary>
        /// COMPUTE reads the entry that the constructor added for the compute command, keyed
        /// through its constant.
        /// </summary>
        public OracleSQLPlusISystemVariable COMPUTE
        {
            get { return m_Variables[OracleSQLPlusConstants.COMPUTE]; }
            set { m_Variables[OracleSQLPlusConstants.COMPUTE] = value; }
        }

        public OracleSQLPlusISystemVariable SET_SQLPREFIX
        {
            get { return m_Variables["SQLPREFIX"]; }
            set { m_Variables["SQLPREFIX"] = value; }
        }

        /// <summary>
        /// CMDSEP and HEADSEP read objects registered at the end of the constructor; replacing one
        /// keeps its key even if the new object's Name differs.
        /// </summary>
        public OracleSQLPlusISystemVariable SET_CMDSEP
        {
            get { return m_Variables["CMDSEP"]; }
            set { m_Variables["CMDSEP"] = value; }
        }

        public OracleSQLPlusISystemVariable SET_HEADSEP
        {
            get { return m_Variables["HEADSEP"]; }
            set { m_Variables["HEADSEP"] = value; }
        }

        #endregion

    }
}
