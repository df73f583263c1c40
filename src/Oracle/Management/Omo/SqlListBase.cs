/*
 * Holds SQL and PL/SQL keywords, data dictionary column names and placeholder markers as named
 * constants, so statement text can be assembled by concatenating named pieces instead of inline
 * literals. The class is abstract and has no instance members, so its constants are reached
 * through the class name or from derived classes. Only CommaTag and OpenTag are computed at run
 * time, by the static constructor, from NEWLINEONLY, TABMARK and TabReplacement. Several names
 * share the same text, for example ORDER and SEQUENCEORDER, USER and PT_USER, and COLON and
 * COLUMNOPER.
 */
using System.Text;

namespace Oracle.Management.Omo
{
    /// <summary>
    /// This class defines the SQL statements to obtain information about database objects
    /// and their diverse properties.
    /// The SQL statements defined here will be used either in their plain form (as for
    /// instance <B>DEFERRABLE</B>), or completed with the parameters needed for tha actual SQL
    /// statement (as for instance <B>SQL_STATEMENT_GUID</B> that will be used to discriminate
    /// different rows).
    /// </summary>
    public abstract class SqlListBase
    {
        /// <summary>
        /// NEWLINEONLY is a bare line feed, while NEWLINE is a carriage return plus line feed, so
        /// text joined with one will not match a search or split on the other. Because these are
        /// const, their values are compiled into every assembly that reads them, and changing one
        /// means rebuilding those callers.
        /// </summary>
        public const string NEWLINEONLY = "\n";
        /// <summary>
        /// TABMARK is the literal placeholder text &lt;TAB&gt;, not a tab character; the static
        /// constructor replaces it with TabReplacement (two spaces), whereas TAB is a real tab.
        /// </summary>
        public const string TABMARK = "<TAB>";
        public const string TAB = "\t";
        public const string NEWLINE = "\r\n";
        /// <summary>
        /// Operators and keywords carry no surrounding spaces, so callers add SPACE between pieces:
        /// OWNER + SPACE + EQUALOPER + SPACE + SINGQUOTE + "X" + SINGQUOTE yields OWNER = 'X'.
        /// </summary>
        public const string OR = "OR";
        public const string FORWARDSLASH = "/";
        public const string SINGQUOTE = "'";
        public const string AND = "AND";
        public const string EQUALOPER = "=";
        public const string NOTEQUALOPER = "!=";
        public const string NOTIN = "NOT IN";
        /// <summary>
        /// These column names are upper case, as Oracle stores unquoted identifiers, and ordinary
        /// string equality is case-sensitive, so a name read in another case will not match them.
        /// </summary>
        public const string OWNER = "OWNER";
        public const string TABLE_NAME = "TABLE_NAME";
        public const string COLUMN_NAME = "COLUMN_NAME";
        public const string LAST_DDL_TIME = "LAST_DDL_TIME";
        public const string CREATED = "CREATED";
        public const string TABLESPACE_NAME = "TABLESPACE_NAME";
        public const string TABLESPACE = "TABLESPACE";
        public const string YES = "YES";
        public const string NO = "NO";
        public const string DOT = ".";
        public const string SPACE = " ";
        public const string OPENBRACKET = "(";
        public const string CLOSEBRACKET = ")";
        public const string COMMA = ",";
        /// <summary>
        /// QUOTE_DOT_QUOTE joins two double-quoted identifiers: QUOTE + "A" + QUOTE_DOT_QUOTE + "B"
        /// + QUOTE gives "A"."B", the quoted owner.name form that keeps case and special characters
        /// in Oracle.
        /// </summary>
        public const string QUOTE = "\"";
        public const string QUOTE_DOT_QUOTE = "\".\"";
        /// <summary>
        /// COMMACHAR and COLONCHAR are char, not string, for APIs that take a single character such
        /// as String.Split or IndexOf; they hold the same characters as COMMA and COLON.
        /// </summary>
        public const char COMMACHAR = ',';
        public const char COLONCHAR = ':';
        public const string CREATE = "CREATE";
        public const string DROP = "DROP";
        public const string ALTER = "ALTER";
        public const string MODIFY = "MODIFY";
        public const string ON = "ON";
        public const string ADD = "ADD";
        public const string NOT = "NOT";
        /// <summary>
        /// ASSIGNMENTOPER is the PL/SQL assignment operator, distinct from EQUALOPER used for
        /// comparison; TRUE and FALSE are the unquoted PL/SQL boolean literals, not the quoted
        /// strings 'TRUE' and 'FALSE'.
        /// </summary>
        public const string ASSIGNMENTOPER = ":=";
        public const string TRUE = "TRUE";
        public const string FALSE = "FALSE";

        /* Oracle Database schema statics */
        public static readonly string CommaTag;
        /// <summary>
        /// CommaTag and OpenTag are static readonly rather than const because the static
        /// constructor builds them. They therefore cannot serve as switch case labels, attribute
        /// arguments or default parameter values, and every read goes through the field at run
        /// time.
        /// </summary>
        public static readonly string OpenTag;
        public const string AtTheRate = "@";
        public const string TabReplacement = "  ";

        /* Types */
        public const string AUTHID = "AUTHID";
        /// <summary>
        /// INVOKERCLAUSEDEFINER and INVOKERCLAUSECURRENTUSER further down hold the same text as
        /// AUTHID + SPACE + DEFINER and AUTHID + SPACE + CURRENTUSER, so both ways of building the
        /// invoker rights clause give identical output.
        /// </summary>
        public const string CURRENTUSER = "CURRENT_USER";
        public const string DEFINER = "DEFINER";
        public const string AS = "AS";
        public const string OBJECT = "OBJECT";
        public const string INSTANTIABLE = "INSTANTIABLE";
        public const string FINAL = "FINAL";
        public const string REPLACE = "REPLACE";
        public const string ATTRIBUTE = "ATTRIBUTE";
        public const string RETURN = "RETURN";
        public const string NULL = "NULL";
        public const string SEMICOLON = ";";
        public const string TYPE = "TYPE";
        public const string UNDER = "UNDER";
        public const string IS = "IS";
        public const string BODY = "BODY";
        public const string BEGIN = "BEGIN";
        public const string END = "END";
        public const string OVERRIDING = "OVERRIDING";
        public const string FUNCTION = "FUNCTION";
        public const string PROCEDURE = "PROCEDURE";
        public const string MAP = "MAP";
        public const string ORDER = "ORDER";
        public const string CONSTRUCTOR = "CONSTRUCTOR";
        public const string SELF = "SELF";
        public const string RESULT = "RESULT";
        public const string MEMBER = "MEMBER";
        public const string STATIC = "STATIC";
        /// <summary>
        /// ORREPLACE equals OR + SPACE + REPLACE, so CREATE + SPACE + ORREPLACE + SPACE + TYPE
        /// yields CREATE OR REPLACE TYPE.
        /// </summary>
        public const string ORREPLACE = "OR REPLACE";
        /* Collection */
        public const string OF = "OF";
        /// <summary>
        /// VARRAY holds the two-word form VARYING ARRAY, while VARRAY2 further down holds VARRAY,
        /// so code that compares or searches collection kinds must use the one whose exact text it
        /// expects.
        /// </summary>
        public const string VARRAY = "VARYING ARRAY";
        public const string TABLE = "TABLE";
        public const string LIMIT = "LIMIT";
        public const string ELEMENT = "ELEMENT";
        public const string COMPILE = "COMPILE";
        /* Trigger */
        public const string TRIGGER = "TRIGGER";
        /// <summary>
        /// Trigger words are single tokens, so a row-level clause is built piece by piece: FOR +
        /// SPACE + EACH + SPACE + ROW gives FOR EACH ROW.
        /// </summary>
        public const string FOR = "FOR";
        public const string EACH = "EACH";
        public const string ROW = "ROW";
        public const string REFERENCING = "REFERENCING";
        public const string DATABASE = "DATABASE";
        public const string WHEN = "WHEN";
        public const string SCHEMA = "SCHEMA";
        public const string DECLARE = "DECLARE";
        public const string ENABLE = "ENABLE";
        public const string DISABLE = "DISABLE";
        public const string INVOKERCLAUSEDEFINER = "AUTHID DEFINER";
        public const string INVOKERCLAUSECURRENTUSER = "AUTHID CURRENT_USER";
        /// <summary>
        /// RETURNNULL and NULLSTMT, like RETURNPIPELINE below, already end in a semicolon and are
        /// complete PL/SQL statements; appending SEMICOLON to them would produce a doubled ;;.
        /// </summary>
        public const string RETURNNULL = "RETURN NULL;";
        public const string NULLSTMT = "NULL;";
        /* Pipelined functions*/
        public const string PIPELINED = "PIPELINED";
        public const string RETURNPIPELINE = "PIPE ROW(NULL);";
        /* Common */
        public const string subprogram = "subprogram";
        public const string method = "method";
        public const string DEFAULT = "DEFAULT";
        /* Package */
        public const string PACKAGE = "PACKAGE";
        /// <summary>
        /// PACKAGE_BODY holds the two-word form with one space, the same text as PACKAGE + SPACE +
        /// BODY.
        /// </summary>
        public const string PACKAGE_BODY = "PACKAGE BODY";
        public const string SPECIFICATION = "SPECIFICATION";
        /* Sequence */
        public const string SEQUENCE = "SEQUENCE";
        /// <summary>
        /// STARTWITH and INCREMENTBY are two-word clauses with one inner space, and SEQUENCEORDER
        /// has the same text as ORDER. The later MIN_VALUE, MAX_VALUE, CYCLE_FLAG, CACHE_SIZE and
        /// ORDER_FLAG use underscores, matching Oracle's sequence dictionary columns rather than
        /// DDL keywords such as MINVALUE.
        /// </summary>
        public const string STARTWITH = "START WITH";
        public const string CACHE = "CACHE";
        public const string NOCACHE = "NOCACHE";
        public const string MINVALUE = "MINVALUE";
        public const string MAXVALUE = "MAXVALUE";
        public const string INCREMENTBY = "INCREMENT BY";
        public const string CYCLE = "CYCLE";
        public const string NOCYCLE = "NOCYCLE";
        public const string SEQUENCEORDER = "ORDER";
        public const string SEQUENCENOORDER = "NOORDER";
        public const string MIN_VALUE = "MIN_VALUE";
        public const string MAX_VALUE = "MAX_VALUE";
        public const string CYCLE_FLAG = "CYCLE_FLAG";
        public const string CACHE_SIZE = "CACHE_SIZE";
        public const string ORDER_FLAG = "ORDER_FLAG";
        /* Identity */
        public const string DROPIDENTITY = "DROP IDENTITY";
        public const string ASIDENTITY = "AS IDENTITY";
        public const string LIMITVALUE = "LIMIT VALUE";
        public const string GENERATED = "GENERATED";
        public const string GENERATEDBYDEFAULT = "GENERATED BY DEFAULT";
        public const string ONNULL = "ON NULL";
        /* 12c features */
        public const string SYNONYM = "SYNONYM";
        public const string VIEW = "VIEW";
        public const string XMLSCHEMA = "XMLSCHEMA";
        public const string WITHOBJECTIDENTIFIER = "WITH OBJECT IDENTIFIER";
        /* View */
        public const string WITHCHECKOPTION = "WITH CHECK OPTION";
        public const string WITHREADONLY = "WITH READ ONLY";

        /* Index */
        public const string INDEX = "INDEX";
        public const string UNIQUE = "UNIQUE";
        public const string BITMAP = "BITMAP";
        public const string REVERSE = "REVERSE";
        public const string NOREVERSE = "NOREVERSE";
        public const string DESC = "DESC";
        public const string REBUILD = "REBUILD";
        public const string RENAMETO = "RENAME TO";
        /* Constraint */
        public const string CONSTRAINT = "CONSTRAINT";
        public const string CHECK = "CHECK";
        public const string PRIMARYKEY = "PRIMARY KEY";
        public const string FOREIGNEKEY = "FOREIGN KEY";
        public const string REFERENCES = "REFERENCES";
        public const string SCOPEFOR = "SCOPE FOR";
        public const string REF = "REF";
        public const string WITHROWID = "WITH ROWID";
        public const string USINGINDEX = "USING INDEX";
        public const string ONDELETECASCADE = "ON DELETE CASCADE";
        public const string ONDELETESETNULL = "ON DELETE SET NULL";
        public const string DEFERRABLE = "DEFERRABLE";
        public const string DEFERRED = "DEFERRED";
        public const string VALIDATE = "VALIDATE";
        public const string NOVALIDATE = "NOVALIDATE";
        public const string TO = "TO";
        public const string INITIALLY = "INITIALLY";
        public const string IMMEDIATE = "IMMEDIATE";
        public const string FORCE = "FORCE";
        public const string NOFORCE = "NOFORCE";

        /* Xml Schema */
        public const string SYSXMLTYPE = "SYS.XMLTYPE";

        /* Constraint binder names */
        public const string RENAME = "RENAME";
        /// <summary>
        /// RENAME and COLUMN are separate tokens, whereas RENAMETO above already holds RENAME TO as
        /// one phrase.
        /// </summary>
        public const string COLUMN = "COLUMN";

        //grant/revoke
        public const string PUBLIC = "PUBLIC";
        public const string ROLE = "ROLE";
        public const string IDENTIFIED = "IDENTIFIED";
        public const string EXTERNALLY = "EXTERNALLY";
        public const string GLOBALLY = "GLOBALLY";
        public const string BY = "BY";
        public const string USER = "USER";
        public const string TEMPORARY = "TEMPORARY";
        public const string PROFILE = "PROFILE";
        public const string ACCOUNT = "ACCOUNT";
        public const string LOCK = "LOCK";
        public const string UNLOCK = "UNLOCK";
        public const string QUOTA = "QUOTA";
        public const string UNLIMITED = "UNLIMITED";
        public const string PSWSPELLING = "PASSWORD";
        public const string EXPIRE = "EXPIRE";
        public const string ZERO = "0";
        public const string K = "K";
        public const string M = "M";
        public const string FIXEDLENSTARS = "*******";
        public const string GRANT = "GRANT";
        public const string REVOKE = "REVOKE";
        public const string FROM = "FROM";
        public const string WITHADMINOPTION = "WITH ADMIN OPTION";
        public const string WITHGRANTOPTION = "WITH GRANT OPTION";
        // this marker is used as insertion point for where clause in xml scripts 
        // since the where clause is constructed on the fly before execution.
        public const string WhereClsMarker = "<WHERECLAUSE>";
        //For Views
        public const string VIEW_NAME = "VIEW_NAME";
        /// <summary>
        /// SYS is the schema name as text; Name and NAME further down differ only in case and are
        /// separate constants.
        /// </summary>
        public const string SYS = "SYS";
        public const string Name = "Name";
        public const string IOTNAME = "IOT_NAME";
        public const string UNDEFINED = "UNDEFINED";
        public const string SESSION = "SESSION";
        public const string REUSESETTINGS = "REUSE SETTINGS";
        public const string PLSCOPESETTINGS = "PLSCOPE_SETTINGS";
        public const string PLSQLCCFLAGS = "PLSQL_CCFLAGS";
        public const string PLSQLCODETYPE = "PLSQL_CODE_TYPE";
        public const string PLSQLWARNINGS = "PLSQL_WARNINGS";
        public const string COLUMNOPER = ":";
        public const string ALL = "ALL";
        public const string INFORMATIONAL = "INFORMATIONAL";
        public const string SEVERE = "SEVERE";
        public const string PERFORMANCE = "PERFORMANCE";
        public const string PLSQLOPTIMIZELEVEL = "PLSQL_OPTIMIZE_LEVEL";

        /// <summary>
        /// NLSLENGTHSEMANTICS and the PLSQL parameter names above are upper-case text, and value
        /// words such as NONE, ERROR, NATIVE, INTERPRETED, BYTE and CHAR are bare words with no
        /// quotes.
        /// </summary>
        public const string NLSLENGTHSEMANTICS = "NLS_LENGTH_SEMANTICS";
        public const string DEBUG = "DEBUG";
        public const string PLSQLDEBUG = "PLSQL_DEBUG";
        public const string SET = "SET";
        public const string NAME = "NAME";
        public const string NONE = "NONE";
        public const string ERROR = "ERROR";
        public const string NATIVE = "NATIVE";
        public const string INTERPRETED = "INTERPRETED";
        public const string BYTE = "BYTE";
        public const string CHAR = "CHAR";

        //Collection
        public const string EQUALWITHSPACEANDSINGQUOTE = " = '";
        public const char SPACECHAR = ' ';

        //For Queues

        public const string DESTINATION = "DESTINATION";
        public const string START_DATE = "START_DATE";
        public const string START_TIME = "START_TIME";

        public const string PROPAGATION_WINDOW = "PROPAGATION_WINDOW";
        public const string NEXT_TIME = "NEXT_TIME";
        public const string LATENCY = "LATENCY";
        public const string SCHEDULE_DISABLED = "SCHEDULE_DISABLED";
        public const string QUEUE_TYPE = "QUEUE_TYPE";
        public const string NORMAL_QUEUE = "NORMAL_QUEUE";
        public const string QUEUE_TABLE = "QUEUE_TABLE";
        public const string MAX_RETRIES = "MAX_RETRIES";
        public const string RETENTION = "RETENTION";
        public const string RETRY_DELAY = "RETRY_DELAY";
        public const string ENQUEUE_ENABLED = "ENQUEUE_ENABLED";
        public const string DEQUEUE_ENABLED = "DEQUEUE_ENABLED";
        public const string USER_COMMENT = "USER_COMMENT";
        public const string FOREVER = "FOREVER";
        public const string CONSUMER_NAME = "CONSUMER_NAME";
        public const string TRANSFORMATION = "TRANSFORMATION";
        public const string ADDRESS = "ADDRESS";
        public const string PROTOCOL = "PROTOCOL";
        public const string DELIVERY_MODE = "DELIVERY_MODE";
        public const string QUEUE_TO_QUEUE = "QUEUE_TO_QUEUE";
        public const string VARIANT = "VARIANT";
        public const string RAW = "RAW";
        public const string OBJECT_TYPE = "OBJECT_TYPE";
        public const string SORT_ORDER = "SORT_ORDER";
        public const string PRIORITY = "PRIORITY";
        public const string ENQUEUE_TIME = "ENQUEUE_TIME";
        public const string COMMIT_TIME = "COMMIT_TIME";
        /// <summary>
        /// EP, PE and PC are ready-made column lists of two names separated by a comma and a space,
        /// and their order matters: EP puts ENQUEUE_TIME first, while PE and PC put PRIORITY first.
        /// </summary>
        public const string EP = "ENQUEUE_TIME, PRIORITY";
        public const string PE = "PRIORITY, ENQUEUE_TIME";
        public const string PC = "PRIORITY, COMMIT_TIME";
        public const string RECIPIENTS = "RECIPIENTS";
        public const string SECURE = "SECURE";
        public const string MESSAGE_GROUPING = "MESSAGE_GROUPING";
        public const string COMPATIBLE = "COMPATIBLE";
        public const string PRIMARY_INSTANCE = "PRIMARY_INSTANCE";
        public const string SECONDARY_INSTANCE = "SECONDARY_INSTANCE";
        public const string SINGLE = "SINGLE";

        //STORAGE DETAILS
        public const string PCT_FREE = "PCT_FREE";
        public const string PCT_USED = "PCT_USED";
        public const string INI_TRANS = "INI_TRANS";
        public const string MAX_TRANS = "MAX_TRANS";
        public const string FREELISTS = "FREELISTS";
        public const string FREELIST_GROUPS = "FREELIST_GROUPS";
        public const string BUFFER_POOL = "BUFFER_POOL";
        public const string INITIAL_EXTENT = "INITIAL_EXTENT";
        public const string NEXT_EXTENT = "NEXT_EXTENT";
        public const string MIN_EXTENTS = "MIN_EXTENTS";
        public const string MAX_EXTENTS = "MAX_EXTENTS";
        public const string PCT_INCREASE = "PCT_INCREASE";
        public const string LOGGING = "LOGGING";
        public const string TRANSFORMATIONID = "TRANSFORMATION_ID";
        public const string QNAME = "QNAME";
        public const string PERSISTENT = "PERSISTENT";
        public const string BUFFERED = "BUFFERED";
        public const string PERSISTENT_OR_BUFFERED = "PERSISTENT_OR_BUFFERED";

        /// <summary>
        /// AQ_LOCAL contains a dollar sign, which Oracle allows in an unquoted identifier after the
        /// first character.
        /// </summary>
        public const string AQ_LOCAL = "AQ$_LOCAL";
        public const string QUEUE_NAME = "QUEUE_NAME";
        public const string RULE = "RULE";

        // Advisor Statics
        public const string ALLTABLESOWNER = "AAT.OWNER";
        public const string ALLTABLESNAME = "AAT.NAME";
        public const string PT_TARGET_OBJECTS = "TARGET_OBJECTS";
        public const string PT_TIME_LIMIT = "TIME_LIMIT";
        public const string PT_DAYS_TO_EXPIRE = "DAYS_TO_EXPIRE";
        public const string PT_MODE = "MODE";
        public const string PT_START_TIME = "START_TIME";
        public const string PT_END_TIME = "END_TIME";
        public const string PT_DB_ELAPSED_TIME = "DB_ELAPSED_TIME";
        public const string PT_START_SNAPSHOT = "START_SNAPSHOT";
        public const string PT_END_SNAPSHOT = "END_SNAPSHOT";
        /// <summary>
        /// Text in angle brackets, here and in the other Marker constants, is a placeholder that is
        /// searched for in statement text and replaced before execution. Markers are not valid SQL,
        /// so a statement that still holds one after substitution fails when run.
        /// </summary>
        public const string PT_DBAOrUSERMarker = "<DBA_OR_USER>";
        public const string PT_DBA = "DBA";
        public const string PT_USER = "USER";
        public const string PT_OwnerClsMarker = "<OWNER_CLAUSE>";
        /// <summary>
        /// PT_OWNERCLAUSE begins with a space and ends in the bind variable :OWNER, so "WHERE
        /// TASK_ID = 5" + PT_OWNERCLAUSE gives WHERE TASK_ID = 5 AND OWNER = :OWNER, and an OWNER
        /// value must then be bound.
        /// </summary>
        public const string PT_OWNERCLAUSE = " AND OWNER = :OWNER";
        public const string PT_ExpPlanTypeMarker = "<EXPPLAN_TYPE>";
        public const string PT_ORIGINAL = "Original";
        public const string PT_ADJUSTED = "Original with adjusted cost";
        public const string PT_SQLPROFILE = "Using SQL profile";
        public const string PT_INDEX = "Using new indices";
        public const string PT_OwnerColumnMarker = "<OWNER_COLUMN>";
        /// <summary>
        /// PT_OWNERCOLUMN ends in a comma and a space so it can go in front of another column in a
        /// select list: PT_OWNERCOLUMN + "TASK_NAME" gives OWNER, TASK_NAME.
        /// </summary>
        public const string PT_OWNERCOLUMN = "OWNER, ";
        public const string PT_DEF_EXEC_NAME = "EXECUTION1";
        public const string PT_MAINTABLE = "MAINTABLE";
        /// <summary>
        /// PT_TIME_FORMAT is an Oracle date format model: two-digit month, day and four-digit year
        /// separated by hyphens, then 24-hour hours, minutes and seconds separated by colons.
        /// </summary>
        public const string PT_TIME_FORMAT = "MM-DD-YYYY HH24:MI:SS";
        public const string PT_Finding = "Finding";
        public const string PT_Recommendation = "Recommendation";
        public const string PT_Action = "Action";
        public const string PT_TASK_ID = "TASK_ID";
        public const string PT_TASK_NAME = "TASK_NAME";
        public const string PT_LAST_MODIFIED = "LAST_MODIFIED";
        public const string PT_DESCRIPTION = "DESCRIPTION";
        public const string PT_STATUS = "STATUS";
        public const string PT_EXECUTION_START = "EXECUTION_START";
        public const string PT_EXECUTION_END = "EXECUTION_END";
        public const string PT_READ_ONLY = "READ_ONLY";
        public const string PT_PARAMETER_NAME = "PARAMETER_NAME";
        public const string PT_EXECUTION_NAME = "EXECUTION_NAME";
        public const string PT_EXECUTION_LAST_MODIFIED = "EXECUTION_LAST_MODIFIED";
        public const string PT_EXECUTION_ID = "EXECUTION_ID";
        public const string PT_FINDING_TYPE = "FINDING_TYPE";
        public const string PT_FINDING_ID = "FINDING_ID";
        public const string PT_PARENT = "PARENT";
        public const string PT_REC_ID = "REC_ID";
        public const string PT_ACTION_ID = "ACTION_ID";
        public const string PT_RATIONALE = "RATIONALE";
        public const string PT_SNAP_ID = "SNAP_ID";
        public const string PT_DBID = "DBID";
        public const string PT_INSTANCE_NUMBER = "INSTANCE_NUMBER";
        public const string PT_BEGIN_INTERVAL_TIME = "BEGIN_INTERVAL_TIME";
        public const string PT_END_INTERVAL_TIME = "END_INTERVAL_TIME";
        public const string PT_SNAP_LEVEL = "SNAP_LEVEL";
        public const string PT_SQL_TEXT = "SQL_TEXT";
        public const string PT_OBJECT_ID = "OBJECT_ID";
        public const string PT_TYPE_ID = "TYPE_ID";
        public const string PT_ATTR1 = "ATTR1";
        public const string PT_ATTR3 = "ATTR3";
        public const string PT_ATTR4 = "ATTR4";
        public const string PT_SQLSET_NAME = "SQLSET_NAME";
        public const string PT_SQLSET_OWNER = "SQLSET_OWNER";
        public const string PT_DBA_ADVISOR_TASKS = "DBA_ADVISOR_TASKS";
        public const string PT_DBA_ADVISOR_PARAMETERS = "DBA_ADVISOR_PARAMETERS";
        public const string PT_DBA_ADVISOR_EXECUTIONS = "DBA_ADVISOR_EXECUTIONS";
        public const string PT_DBA_ADVISOR_FINDINGS = "DBA_ADVISOR_FINDINGS";
        public const string PT_DBA_ADVISOR_RECOMMENDATIONS = "DBA_ADVISOR_RECOMMENDATIONS";
        public const string PT_DBA_ADVISOR_ACTIONS = "DBA_ADVISOR_ACTIONS";
        public const string PT_DBA_ADVISOR_RATIONALE = "DBA_ADVISOR_RATIONALE";
        public const string PT_DBA_HIST_SNAPSHOT = "DBA_HIST_SNAPSHOT";
        public const string PT_execName = "execName";
        public const string PT_SQLId = "SQLId";
        public const string PT_SQLObject = "SQLObject";
        public const string PT_SQLSchema = "SQLSchema";
        public const string PT_ActionArg1 = "ActionArg1";
        public const string PT_ActionArg2 = "ActionArg2";
        public const string PT_ActionArg3 = "ActionArg3";
        public const string PT_DescriptionMarker = "<DESCRIPTION>";
        public const string PT_BeginSnapshotMarker = "<BEGIN_SNAPSHOT>";
        public const string PT_EndSnapshotMarker = "<END_SNAPSHOT>";
        public const string PT_TaskNameMarker = "<TASK_NAME>";
        public const string PT_ExecutionNameMarker = "<EXECUTION_NAME>";
        public const string PT_ExecutionDescMarker = "<EXECUTION_DESC>";
        public const string PT_SQLIdMarker = "<SQL_ID>";
        public const string PT_SQLSETNameMarker = "<SQLSET_NAME>";
        public const string PT_SQLSETOwnerMarker = "<SQLSET_OWNER>";
        public const string PT_ParametersMarker = "<PARAMETERS>";
        public const string PT_ParamNameMarker = "<PARAM_NAME>";
        public const string PT_ParamValueMarker = "<PARAM_VALUE>";
        public const string PT_ObjectIdMarker = "<OBJECT_ID>";
        public const string PT_ReplaceSQLProfileMarker = "<REPLACE_SQL_PROFILE>";
        public const string PT_OwnerNameMarker = "<OWNER_NAME>";
        public const string PT_TableNameMarker = "<TABLE_NAME>";
        public const string PT_CascadeMarker = "<CASCADE>";
        public const string PT_CASCADE = "CASCADE";
        /// <summary>
        /// PT_CascadeOption starts with a comma and uses PL/SQL named notation (=&gt;), so it is
        /// appended after the last argument already in a call, before the closing bracket.
        /// </summary>
        public const string PT_CascadeOption = ", cascade => TRUE";
        public const string PT_IndexNameMarker = "<INDEX_NAME>";
        public const string PT_FlushLevelMarker = "<FLUSH_LEVEL>";
        public const string PT_LowSnapIdMarker = "<LOW_SNAP_ID>";
        public const string PT_HighSnapIdMarker = "<HIGH_SNAP_ID>";

        // Pluggable Database
        public const string PDB_CON_ID = "CON_ID";
        public const string PDB_OPEN_MODE = "OPEN_MODE";
        public const string PDB_RESTRICTED = "RESTRICTED";
        public const string PDB_TABLESPACE_NAME = "TABLESPACE_NAME";
        public const string PDB_FILE_NAME = "FILE_NAME";
        public const string PDB_IMMEDIATE = "IMMEDIATE";
        public const string PDB_INCLUDING_DATAFILES = "INCLUDING DATAFILES";
        public const string PDB_KEEP_DATAFILES = "KEEP DATAFILES";
        public const string PDB_SOURCE_FILE_NAME_CONVERT = "SOURCE_FILE_NAME_CONVERT";
        public const string PDB_XMLFILELOCATION = "XMLFILELOCATION";
        public const string PDB_XMLFILENAME = "XMLFILENAME";
        public const string PDB_XMLFILE = "XMLFILE";
        public const string DIRECTORY_NAME = "DIRECTORY_NAME";

        // Database Resource Manager
        public const string MESSAGE = "MESSAGE";
        public const string ADMINISTERRESOURCEMGR = "ADMINISTER RESOURCE MANAGER";

        // AQ
        public const string DEQUEUE = "DEQUEUE";
        public const string ENQUEUE = "ENQUEUE";

        //OraDbProvider Statics
        public const string SYSDBA = "SYSDBA";
        public const string SYSOPER = "SYSOPER";
        public const string COLON = ":";
        public const string UNIONALL = "UNION ALL";
        public const string VALID = "VALID";
        public const string INVALID = "INVALID";
        /// <summary>
        /// RETURNVALUENAME includes its double quotes, making it a quoted identifier whose mixed
        /// case Oracle keeps as written.
        /// </summary>
        public const string RETURNVALUENAME = "\"ReturnValue\"";
        public const string Varray = "Varray";
        public const string NestedTable = "NestedTable";
        public const string BINARY = "BINARY";
        public const string GREATERTHAN = ">";
        public const string LESSERTHAN = "<";
        public const string HYPHEN = "-";
        public const string UNDERSCORE = "_";
        /// <summary>
        /// VARRAY2 and NESTEDTABLE are upper-case single words, while Varray, NestedTable, of and
        /// Is are mixed or lower case, so each matches only text in its own case.
        /// </summary>
        public const string VARRAY2 = "VARRAY";
        public const string NESTEDTABLE = "NESTEDTABLE";
        public const string of = "of";
        public const string Is = "is";
        public const string RELATIONAL = "RELATIONAL";
        public const string XML = "XML";
        public const string Kind = "Kind";

        /// <summary>
        /// TypeBody and MaterializedView hold two-word object type names with one space, for
        /// example TYPE BODY.
        /// </summary>
        public const string QUEUE = "QUEUE";
        public const string ReferencedOwner = "REFERENCED_OWNER";
        public const string ReferencedName = "REFERENCED_NAME";
        public const string ReferencedType = "REFERENCED_TYPE";
        public const string TypeBody = "TYPE BODY";
        public const string ReferencedLink = "REFERENCED_LINK_NAME";
        public const string XMLTYPE = "XMLTYPE";
        public const string MaterializedView = "MATERIALIZED VIEW";

        public const string TRIGGER_NAME = "TRIGGER_NAME";
        public const string TYPE_NAME = "TYPE_NAME";

        public const string NESTED = "NESTED";

        /// <summary>
        /// XMLSchema holds XML SCHEMA with a space, whereas XMLSCHEMA holds it as one word, and the
        /// two names differ only in case.
        /// </summary>
        public const string XMLSchema = "XML SCHEMA";

        // Static constructor
        static SqlListBase()
        {
            // The builder starts as a comma, gains a line feed and the <TAB> placeholder, and then
            // the placeholder becomes two spaces. CommaTag therefore ends as a comma, a line feed
            // and two spaces, which starts the next list item indented on a new line.
            StringBuilder commaTagSb = new StringBuilder(",");
            commaTagSb.Append(NEWLINEONLY).Append(TABMARK);
            commaTagSb.Replace(TABMARK, TabReplacement); // Replace the TABMARK with TabReplacement
            CommaTag = commaTagSb.ToString();

            // The same steps from an opening bracket make OpenTag an open bracket, a line feed and
            // two spaces.
            StringBuilder openTagSb = new StringBuilder("(");
            openTagSb.Append(NEWLINEONLY).Append(TABMARK);
            openTagSb.Replace(TABMARK, TabReplacement); // Replace the TABMARK with TabReplacement
            OpenTag = openTagSb.ToString();
        } // static constructor
    }
}
