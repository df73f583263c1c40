// Stand-in for ODP.NET and the Oracle database, used because neither can be had here.
// The data dictionary: bookkeeping tables in each schema file, per-session views (DUAL, ALL_*, USER_*, V$*) built
// over SQLite's own catalogue, and the Oracle SQL functions (with date/number format models) registered on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client;

internal static class Dictionary
{
    private static readonly string[] Bookkeeping =
    {
        "OBJECTS (OBJECT_NAME VARCHAR2(128) NOT NULL, OBJECT_TYPE VARCHAR2(23) NOT NULL, STATUS VARCHAR2(7), CREATED DATE, LAST_DDL_TIME DATE, TEXT CLOB, PRIMARY KEY (OBJECT_NAME, OBJECT_TYPE))",
        "SOURCE (NAME VARCHAR2(128), TYPE VARCHAR2(12), LINE NUMBER, TEXT VARCHAR2(4000))",
        "ERRORS (NAME VARCHAR2(128), TYPE VARCHAR2(12), SEQUENCE NUMBER, LINE NUMBER, POSITION NUMBER, TEXT VARCHAR2(4000), ATTRIBUTE VARCHAR2(9), MESSAGE_NUMBER NUMBER)",
        "SEQUENCES (SEQUENCE_NAME VARCHAR2(128) PRIMARY KEY, MIN_VALUE NUMBER, MAX_VALUE NUMBER, INCREMENT_BY NUMBER, CYCLE_FLAG VARCHAR2(1), ORDER_FLAG VARCHAR2(1), CACHE_SIZE NUMBER, LAST_NUMBER NUMBER)",
        "PROCEDURES (OBJECT_NAME VARCHAR2(128), PROCEDURE_NAME VARCHAR2(128), OBJECT_TYPE VARCHAR2(13), SUBPROGRAM_ID NUMBER, KIND VARCHAR2(9))",
        "ARGUMENTS (OBJECT_NAME VARCHAR2(128), PACKAGE_NAME VARCHAR2(128), SUBPROGRAM_ID NUMBER, ARGUMENT_NAME VARCHAR2(128), POSITION NUMBER, SEQUENCE NUMBER, DATA_TYPE VARCHAR2(30), " +
            "DEFAULTED VARCHAR2(1), IN_OUT VARCHAR2(9), DATA_LENGTH NUMBER, DATA_PRECISION NUMBER, DATA_SCALE NUMBER, PLS_TYPE VARCHAR2(128), CHAR_LENGTH NUMBER, CHAR_USED VARCHAR2(1))",
        "TRIGGERS (TRIGGER_NAME VARCHAR2(128) PRIMARY KEY, TRIGGER_TYPE VARCHAR2(16), TRIGGERING_EVENT VARCHAR2(246), TABLE_OWNER VARCHAR2(128), TABLE_NAME VARCHAR2(128), " +
            "WHEN_CLAUSE VARCHAR2(4000), DESCRIPTION VARCHAR2(4000))",
    };

    private const string Mine = "m.name NOT LIKE 'sqlite%' AND m.name NOT LIKE 'STANDIN$%'";
    private const string Tables = "FROM {A}.sqlite_schema m WHERE m.type = 'table' AND " + Mine;

    public static void Install(Session s, IEnumerable<string> users)
    {
        foreach (var a in s.Schemas.Values)
            foreach (var b in Bookkeeping) s.X("CREATE TABLE IF NOT EXISTS " + a + ".\"STANDIN$" + b.Insert(b.IndexOf(' '), "\""));
        Functions.Register(s);
        s.X("CREATE TEMP TABLE \"STANDIN$USERS\" (USERNAME VARCHAR2(128), USER_ID NUMBER, CREATED DATE); " +
            "CREATE TEMP TABLE \"STANDIN$PARAMS\" (NAME VARCHAR2(80) PRIMARY KEY, VALUE VARCHAR2(4000), ISDEFAULT VARCHAR2(9)); " +
            "CREATE TEMP TABLE PLAN_TABLE (STATEMENT_ID VARCHAR2(30), PLAN_ID NUMBER, TIMESTAMP DATE, REMARKS VARCHAR2(4000), OPERATION VARCHAR2(4000), " +
            "OPTIONS VARCHAR2(255), OBJECT_OWNER VARCHAR2(128), OBJECT_NAME VARCHAR2(128), OPTIMIZER VARCHAR2(255), ID NUMBER, PARENT_ID NUMBER, DEPTH NUMBER, " +
            "POSITION NUMBER, COST NUMBER, CARDINALITY NUMBER, BYTES NUMBER)");
        s.TempNames.Add("PLAN_TABLE");
        int id = 100;
        var created = new Dictionary<string, string>();
        foreach (var u in users.Union(s.Schemas.Keys).Distinct())
            s.X("INSERT INTO temp.\"STANDIN$USERS\" VALUES (@p0, @p1, @p2)", u, id++, created[u] = Created(s, u));
        var prm = new List<(string, string)>
        {
            ("db_name", s.Service), ("service_names", s.Service), ("instance_name", s.Service), ("compatible", "19.0.0"),
            ("nls_date_format", "DD-MON-RR"), ("nls_language", "AMERICAN"), ("nls_territory", "AMERICA"), ("log_archive_dest", null),
        };
        for (int n = 1; n <= 10; n++) prm.AddRange(new[] { ("log_archive_dest_" + n, null), ("log_archive_dest_state_" + n, "enable") });
        foreach (var (n, v) in prm) s.X("INSERT INTO temp.\"STANDIN$PARAMS\" VALUES (@p0, @p1, 'TRUE')", n, v);
        Views(s, created);
    }

    private static string Created(Session s, string owner)
    {
        string f = Path.Combine(s.Folder, owner + ".db");
        return (File.Exists(f) ? File.GetCreationTime(f) : File.GetLastWriteTime(Path.Combine(s.Folder, "users"))).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>Union of the template over all schemas: {O} owner literal, {A} SQLite database, {L} its name as a literal, {C} creation time (from <paramref name="created"/>).</summary>
    private static string U(Session s, string template, IReadOnlyDictionary<string, string> created = null) => string.Join(" UNION ALL ", s.Schemas.Select(kv => template.Replace("{O}", "'" + kv.Key + "'")
        .Replace("{A}", kv.Value).Replace("{L}", "'" + kv.Value.Trim('"') + "'").Replace("{C}", "'" + created?[kv.Key] + "'").Replace("{B}", kv.Value + ".\"STANDIN$")));

    private static void V(Session s, string name, string body)
    {
        s.X("CREATE TEMP VIEW " + Translator.Quote(name) + " AS " + body);
        s.TempNames.Add(name);
    }

    private static void Views(Session s, IReadOnlyDictionary<string, string> times)
    {
        const string ix = "CASE il.origin WHEN 'c' THEN il.name WHEN 'pk' THEN STANDIN_CONS('P', m.name, m.sql, NULL) ELSE STANDIN_CONS('U', m.name, m.sql, il.name) END";
        const string cons = ", 'ENABLED' AS STATUS, 'NOT DEFERRABLE' AS \"DEFERRABLE\", 'IMMEDIATE' AS \"DEFERRED\", 'VALIDATED' AS VALIDATED, 'USER NAME' AS GENERATED";
        const string tabCols = "OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_TYPE_MOD, DATA_TYPE_OWNER, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULLABLE, COLUMN_ID, " +
            "DEFAULT_LENGTH, DATA_DEFAULT, NUM_DISTINCT, CHAR_COL_DECL_LENGTH, CHAR_LENGTH, CHAR_USED, IDENTITY_COLUMN";
        V(s, "DUAL", "SELECT 'X' AS DUMMY");
        V(s, "ALL_USERS", "SELECT USERNAME, USER_ID, CREATED, 'NO' AS COMMON, 'N' AS ORACLE_MAINTAINED FROM temp.\"STANDIN$USERS\"");
        V(s, "ALL_OBJECTS", U(s, "SELECT {O} AS OWNER, m.name AS OBJECT_NAME, NULL AS SUBOBJECT_NAME, m.rowid AS OBJECT_ID, m.rowid AS DATA_OBJECT_ID, upper(m.type) AS OBJECT_TYPE, " +
            "COALESCE(o.CREATED, {C}) AS CREATED, COALESCE(o.LAST_DDL_TIME, {C}) AS LAST_DDL_TIME, COALESCE(o.LAST_DDL_TIME, {C}) AS TIMESTAMP, 'VALID' AS STATUS, " +
            "'N' AS TEMPORARY, 'N' AS GENERATED, 'N' AS SECONDARY, 1 AS NAMESPACE, NULL AS EDITION_NAME " +
            "FROM {A}.sqlite_schema m LEFT JOIN {B}OBJECTS\" o ON o.OBJECT_NAME = m.name AND o.OBJECT_TYPE = upper(m.type) WHERE m.type IN ('table','view','index') AND " + Mine +
            " UNION ALL SELECT {O}, OBJECT_NAME, NULL, 100000 + rowid, NULL, OBJECT_TYPE, CREATED, LAST_DDL_TIME, LAST_DDL_TIME, STATUS, 'N', 'N', 'N', 1, NULL " +
            "FROM {B}OBJECTS\" WHERE OBJECT_TYPE NOT IN ('TABLE','VIEW','INDEX')", times));
        V(s, "ALL_TABLES", U(s, "SELECT {O} AS OWNER, m.name AS TABLE_NAME, 'USERS' AS TABLESPACE_NAME, NULL AS CLUSTER_NAME, NULL AS IOT_NAME, 'VALID' AS STATUS, " +
            "NULL AS NUM_ROWS, 'N' AS TEMPORARY, 'NO' AS NESTED, 'NO' AS DROPPED, 'NO' AS PARTITIONED, NULL AS IOT_TYPE, 'YES' AS LOGGING, 'N' AS SECONDARY, " +
            "NULL AS TABLE_TYPE_OWNER, NULL AS TABLE_TYPE " + Tables));
        V(s, "ALL_ALL_TABLES", "SELECT * FROM ALL_TABLES");
        V(s, "ALL_VIEWS", U(s, "SELECT {O} AS OWNER, m.name AS VIEW_NAME, length(COALESCE(o.TEXT, m.sql)) AS TEXT_LENGTH, COALESCE(o.TEXT, m.sql) AS TEXT, NULL AS TYPE_TEXT, " +
            "NULL AS OID_TEXT, NULL AS VIEW_TYPE_OWNER, NULL AS VIEW_TYPE, NULL AS SUPERVIEW_NAME, 'N' AS EDITIONING_VIEW, 'N' AS READ_ONLY " +
            "FROM {A}.sqlite_schema m LEFT JOIN {B}OBJECTS\" o ON o.OBJECT_NAME = m.name AND o.OBJECT_TYPE = 'VIEW' WHERE m.type = 'view' AND " + Mine));
        // IDENTITY_COLUMN and HIDDEN_COLUMN are fixed at 'NO' in this stub, whereas Oracle reports
        // 'YES' for identity columns and hidden columns.
        V(s, "ALL_TAB_COLS", U(s, "SELECT {O} AS OWNER, m.name AS TABLE_NAME, c.name AS COLUMN_NAME, STANDIN_TYPE(c.type, 'T') AS DATA_TYPE, NULL AS DATA_TYPE_MOD, " +
            "NULL AS DATA_TYPE_OWNER, STANDIN_TYPE(c.type, 'L') AS DATA_LENGTH, STANDIN_TYPE(c.type, 'P') AS DATA_PRECISION, STANDIN_TYPE(c.type, 'S') AS DATA_SCALE, " +
            "CASE WHEN c.\"notnull\" OR c.pk THEN 'N' ELSE 'Y' END AS NULLABLE, c.cid + 1 AS COLUMN_ID, length(c.dflt_value) AS DEFAULT_LENGTH, c.dflt_value AS DATA_DEFAULT, " +
            "NULL AS NUM_DISTINCT, STANDIN_TYPE(c.type, 'C') AS CHAR_COL_DECL_LENGTH, STANDIN_TYPE(c.type, 'C') AS CHAR_LENGTH, STANDIN_TYPE(c.type, 'U') AS CHAR_USED, " +
            "'NO' AS IDENTITY_COLUMN, 'NO' AS HIDDEN_COLUMN, CASE WHEN c.hidden IN (2, 3) THEN 'YES' ELSE 'NO' END AS VIRTUAL_COLUMN, c.cid + 1 AS SEGMENT_COLUMN_ID, " +
            "c.cid + 1 AS INTERNAL_COLUMN_ID, 'YES' AS USER_GENERATED, c.name AS QUALIFIED_COL_NAME " +
            "FROM {A}.sqlite_schema m, pragma_table_xinfo(m.name, {L}) c WHERE m.type IN ('table','view') AND " + Mine));
        V(s, "ALL_TAB_COLUMNS", "SELECT " + tabCols + " FROM ALL_TAB_COLS");
        // Always empty in this stub (LIMIT 0), unlike Oracle, where public synonyms appear in this
        // view.
        V(s, "ALL_SYNONYMS", "SELECT NULL AS OWNER, NULL AS SYNONYM_NAME, NULL AS TABLE_OWNER, NULL AS TABLE_NAME, NULL AS DB_LINK LIMIT 0");
        V(s, "ALL_SEQUENCES", U(s, "SELECT {O} AS SEQUENCE_OWNER, * FROM {B}SEQUENCES\""));
        V(s, "ALL_SOURCE", U(s, "SELECT {O} AS OWNER, NAME, TYPE, LINE, TEXT, 0 AS ORIGIN_CON_ID FROM {B}SOURCE\""));
        V(s, "ALL_ERRORS", U(s, "SELECT {O} AS OWNER, * FROM {B}ERRORS\""));
        V(s, "ALL_PROCEDURES", U(s, "SELECT {O} AS OWNER, OBJECT_NAME, PROCEDURE_NAME, NULL AS OBJECT_ID, SUBPROGRAM_ID, NULL AS OVERLOAD, OBJECT_TYPE, 'NO' AS AGGREGATE, " +
            "'NO' AS PIPELINED, NULL AS IMPLTYPEOWNER, NULL AS IMPLTYPENAME, 'NO' AS PARALLEL, 'NO' AS INTERFACE, 'NO' AS DETERMINISTIC, 'DEFINER' AS AUTHID FROM {B}PROCEDURES\""));
        V(s, "ALL_ARGUMENTS", U(s, "SELECT {O} AS OWNER, OBJECT_NAME, PACKAGE_NAME, NULL AS OBJECT_ID, NULL AS OVERLOAD, SUBPROGRAM_ID, ARGUMENT_NAME, POSITION, SEQUENCE, " +
            "0 AS DATA_LEVEL, DATA_TYPE, DEFAULTED, NULL AS DEFAULT_VALUE, IN_OUT, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULL AS RADIX, NULL AS CHARACTER_SET_NAME, " +
            "NULL AS TYPE_OWNER, NULL AS TYPE_NAME, NULL AS TYPE_SUBNAME, NULL AS TYPE_LINK, PLS_TYPE, CHAR_LENGTH, CHAR_USED FROM {B}ARGUMENTS\""));
        // the stand-in compiles no unit with debug information or natively
        V(s, "ALL_PLSQL_OBJECT_SETTINGS", U(s, "SELECT {O} AS OWNER, OBJECT_NAME AS NAME, OBJECT_TYPE AS TYPE, 2 AS PLSQL_OPTIMIZE_LEVEL, 'INTERPRETED' AS PLSQL_CODE_TYPE, " +
            "'FALSE' AS PLSQL_DEBUG FROM {B}OBJECTS\" WHERE OBJECT_TYPE IN ('PROCEDURE', 'FUNCTION', 'PACKAGE', 'PACKAGE BODY', 'TRIGGER')"));
        // the stand-in stores triggers but never fires them: they show as DISABLED
        V(s, "ALL_TRIGGERS", U(s, "SELECT {O} AS OWNER, TRIGGER_NAME, TRIGGER_TYPE, TRIGGERING_EVENT, TABLE_OWNER, 'TABLE' AS BASE_OBJECT_TYPE, TABLE_NAME, NULL AS COLUMN_NAME, " +
            "'REFERENCING NEW AS NEW OLD AS OLD' AS REFERENCING_NAMES, WHEN_CLAUSE, 'DISABLED' AS STATUS, DESCRIPTION, 'PL/SQL' AS ACTION_TYPE FROM {B}TRIGGERS\""));
        V(s, "ALL_INDEXES", U(s, "SELECT {O} AS OWNER, " + ix + " AS INDEX_NAME, 'NORMAL' AS INDEX_TYPE, {O} AS TABLE_OWNER, m.name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE, " +
            "CASE WHEN il.\"unique\" THEN 'UNIQUE' ELSE 'NONUNIQUE' END AS UNIQUENESS, 'VALID' AS STATUS, 'USERS' AS TABLESPACE_NAME, 'NO' AS PARTITIONED, 'N' AS TEMPORARY, " +
            "CASE il.origin WHEN 'c' THEN 'N' ELSE 'Y' END AS GENERATED FROM {A}.sqlite_schema m, pragma_index_list(m.name, {L}) il WHERE m.type = 'table' AND " + Mine));
        // DESCEND is always 'ASC' in this stub, whereas Oracle gives 'DESC' for columns indexed in
        // descending order.
        V(s, "ALL_IND_COLUMNS", U(s, "SELECT {O} AS INDEX_OWNER, " + ix + " AS INDEX_NAME, {O} AS TABLE_OWNER, m.name AS TABLE_NAME, ic.name AS COLUMN_NAME, " +
            "ic.seqno + 1 AS COLUMN_POSITION, NULL AS COLUMN_LENGTH, NULL AS CHAR_LENGTH, 'ASC' AS DESCEND " +
            "FROM {A}.sqlite_schema m, pragma_index_list(m.name, {L}) il, pragma_index_info(il.name, {L}) ic WHERE m.type = 'table' AND " + Mine));
        // Only primary key, unique and foreign key rows come out here, all ENABLED and VALIDATED.
        // Oracle also lists check constraints, including NOT NULL ones, as type 'C', and shows
        // disabled or unvalidated constraints with those states.
        V(s, "ALL_CONSTRAINTS", U(s, "SELECT {O} AS OWNER, STANDIN_CONS('P', m.name, m.sql, NULL) AS CONSTRAINT_NAME, 'P' AS CONSTRAINT_TYPE, m.name AS TABLE_NAME, " +
            "NULL AS SEARCH_CONDITION, NULL AS R_OWNER, NULL AS R_CONSTRAINT_NAME, NULL AS DELETE_RULE" + cons + " " + Tables +
            " AND EXISTS (SELECT 1 FROM pragma_table_info(m.name, {L}) WHERE pk > 0) UNION ALL SELECT {O}, STANDIN_CONS('U', m.name, m.sql, il.name), 'U', m.name, " +
            "NULL, NULL, NULL, NULL" + cons + " FROM {A}.sqlite_schema m, pragma_index_list(m.name, {L}) il WHERE il.origin = 'u' AND m.type = 'table' AND " + Mine +
            " UNION ALL SELECT DISTINCT {O}, STANDIN_CONS('R', m.name, m.sql, fk.id), 'R', m.name, NULL, {O}, (SELECT STANDIN_CONS('P', r.name, r.sql, NULL) " +
            "FROM {A}.sqlite_schema r WHERE r.name = fk.\"table\" COLLATE NOCASE), CASE fk.on_delete WHEN 'CASCADE' THEN 'CASCADE' WHEN 'SET NULL' THEN 'SET NULL' " +
            "ELSE 'NO ACTION' END" + cons + " FROM {A}.sqlite_schema m, pragma_foreign_key_list(m.name, {L}) fk WHERE m.type = 'table' AND " + Mine));
        V(s, "ALL_CONS_COLUMNS", U(s, "SELECT {O} AS OWNER, STANDIN_CONS('P', m.name, m.sql, NULL) AS CONSTRAINT_NAME, m.name AS TABLE_NAME, c.name AS COLUMN_NAME, " +
            "c.pk AS POSITION FROM {A}.sqlite_schema m, pragma_table_info(m.name, {L}) c WHERE c.pk > 0 AND m.type = 'table' AND " + Mine +
            " UNION ALL SELECT {O}, STANDIN_CONS('U', m.name, m.sql, il.name), m.name, ic.name, ic.seqno + 1 FROM {A}.sqlite_schema m, pragma_index_list(m.name, {L}) il, " +
            "pragma_index_info(il.name, {L}) ic WHERE il.origin = 'u' AND m.type = 'table' AND " + Mine +
            " UNION ALL SELECT {O}, STANDIN_CONS('R', m.name, m.sql, fk.id), m.name, fk.\"from\", fk.seq + 1 FROM {A}.sqlite_schema m, " +
            "pragma_foreign_key_list(m.name, {L}) fk WHERE m.type = 'table' AND " + Mine));
        // Each USER_ view keeps every column of its ALL_ view, the owner column included. In
        // Oracle, USER_TABLES, USER_OBJECTS, USER_SEQUENCES and USER_IND_COLUMNS, for example,
        // have no owner column.
        foreach (var v in new[] { "OBJECTS", "TABLES", "VIEWS", "TAB_COLUMNS", "TAB_COLS", "SOURCE", "ERRORS", "PROCEDURES", "ARGUMENTS", "TRIGGERS", "INDEXES", "CONSTRAINTS", "CONS_COLUMNS", "SEQUENCES", "IND_COLUMNS" })
            V(s, "USER_" + v, "SELECT * FROM ALL_" + v + " WHERE " + (v == "SEQUENCES" ? "SEQUENCE_" : v == "IND_COLUMNS" ? "INDEX_" : "") + "OWNER = '" + s.User + "'");
        string created = "'" + times[s.User] + "'", banner = "'Oracle Database stand-in " + OracleConnection.Version + " on SQLite ' || sqlite_version()";
        const string prm = " FROM temp.\"STANDIN$PARAMS\"";
        // DBID, LOG_MODE, OPEN_MODE, DATABASE_ROLE and PLATFORM_NAME are fixed values in this
        // stub, while Oracle reports those of the actual database.
        V(s, "V$DATABASE", "SELECT 1 AS DBID, '" + s.Service + "' AS NAME, " + created + " AS CREATED, 'NOARCHIVELOG' AS LOG_MODE, 'READ WRITE' AS OPEN_MODE, " +
            "'PRIMARY' AS DATABASE_ROLE, 'NO' AS CDB, 'Linux' AS PLATFORM_NAME, 0 AS CON_ID");
        // the statistics the stand-in keeps of a session (Session.Stats): no Oracle block or redo counters
        V(s, "V$STATNAME", "SELECT column1 AS \"STATISTIC#\", column2 AS NAME, 1 AS CLASS FROM (VALUES (0, 'SQL*Net roundtrips to/from client'), " +
            "(1, 'bytes received via SQL*Net from client'), (2, 'bytes sent via SQL*Net to client'), (3, 'rows processed'))");
        V(s, "V$MYSTAT", "SELECT 1 AS SID, \"STATISTIC#\", STANDIN_STAT(\"STATISTIC#\") AS VALUE FROM V$STATNAME");
        V(s, "V$VERSION", "SELECT " + banner + " AS BANNER, " + banner + " AS BANNER_FULL, 0 AS CON_ID");
        // Holds only the parameters Install inserted, each with ISDEFAULT and ISSES_MODIFIABLE set
        // to 'TRUE'. Oracle lists all of its initialization parameters with their real flags.
        V(s, "V$PARAMETER", "SELECT rowid AS NUM, NAME, 2 AS TYPE, VALUE, VALUE AS DISPLAY_VALUE, ISDEFAULT, 'TRUE' AS ISSES_MODIFIABLE, NULL AS DESCRIPTION, 0 AS CON_ID" + prm);
        V(s, "V$ARCHIVE_DEST", "SELECT CAST(substr(NAME, 18) AS INTEGER) AS DEST_ID, upper(NAME) AS DEST_NAME, CASE WHEN VALUE IS NULL THEN 'INACTIVE' ELSE 'VALID' END AS STATUS, " +
            "NULL AS BINDING, NULL AS TARGET, replace(VALUE, 'LOCATION=', '') AS DESTINATION" + prm +
            " WHERE NAME LIKE 'log\\_archive\\_dest\\_%' ESCAPE '\\' AND NAME NOT LIKE 'log\\_archive\\_dest\\_state%' ESCAPE '\\'");
        // the stand-in keeps no redo logs of its own: one current group, never switched, never archived
        V(s, "V$LOG", "SELECT 1 AS \"GROUP#\", 1 AS \"THREAD#\", 1 AS \"SEQUENCE#\", 0 AS BYTES, 1 AS MEMBERS, 'NO' AS ARCHIVED, 'CURRENT' AS STATUS, " +
            "0 AS \"FIRST_CHANGE#\", " + created + " AS FIRST_TIME, 0 AS CON_ID");
    }
}

/// <summary>Oracle SQL functions registered as SQLite functions on each session's connection.</summary>
internal static class Functions
{
    private static int s_Sessions;

    private static void Reg(Session s, string name, int from, int to, Func<object[], object> f)
    {
        object Call(params object[] a) => Conv.ToDb(f(a.Select(x => x is DBNull ? null : x).ToArray()));
        for (int n = from; n <= to; n++)
        {
            switch (n)
            {
                case -1: s.Db.CreateFunction(name, (object[] a) => Call(a)); break;
                case 0: s.Db.CreateFunction(name, () => Call()); break;
                case 1: s.Db.CreateFunction(name, (object a) => Call(a)); break;
                case 2: s.Db.CreateFunction(name, (object a, object b) => Call(a, b)); break;
                case 3: s.Db.CreateFunction(name, (object a, object b, object c) => Call(a, b, c)); break;
                default: s.Db.CreateFunction(name, (object a, object b, object c, object d) => Call(a, b, c, d)); break;
            }
        }
    }

    private static string Str(object o) => o == null ? null : o as string ?? Conv.Text(Conv.FromDbLoose(o));

    private static string Arg(object[] a, int i) => a.Length > i ? Str(a[i]) : null;

    public static void Register(Session s)
    {
        int sid = System.Threading.Interlocked.Increment(ref s_Sessions);
        Reg(s, "SYSDATE", 0, 0, a => Conv.DbDate(DateFormat.Trunc(DateTime.Now, "SS")));
        Reg(s, "SYSTIMESTAMP", 0, 0, a => Conv.DbDate(DateTime.Now));
        Reg(s, "USER", 0, 0, a => s.User);
        Reg(s, "STANDIN_STAT", 1, 1, a => s.Stats[(int)Conv.Dec(a[0])]);
        // In this stub, IP_ADDRESS, TERMINAL and LANGUAGE return fixed strings, and DB_DOMAIN,
        // ACTION, CLIENT_INFO, CLIENT_IDENTIFIER and PROXY_USER always return null. Oracle reports
        // the current session's own values for these.
        Reg(s, "SYS_CONTEXT", 2, 3, a => !string.Equals(Str(a[0]), "USERENV", StringComparison.OrdinalIgnoreCase) ? null : Str(a[1])?.ToUpperInvariant() switch
        {
            "CURRENT_SCHEMA" or "CURRENT_USER" or "SESSION_USER" or "AUTHENTICATED_IDENTITY" => s.User,
            "DB_NAME" or "DB_UNIQUE_NAME" or "INSTANCE_NAME" or "SERVICE_NAME" or "CON_NAME" or "CDB_NAME" => s.Service,
            "MODULE" => s.Conn.ModuleName,
            "DB_DOMAIN" or "ACTION" or "CLIENT_INFO" or "CLIENT_IDENTIFIER" or "PROXY_USER" => null,
            "SERVER_HOST" or "HOST" => Environment.MachineName,
            "OS_USER" => Environment.UserName,
            "TERMINAL" => "unknown",
            "IP_ADDRESS" => "127.0.0.1",
            "LANGUAGE" => "AMERICAN_AMERICA.AL32UTF8",
            "NLS_DATE_FORMAT" => s.Nls(),
            "ISDBA" => string.Equals(s.Privilege, "SYSDBA", StringComparison.OrdinalIgnoreCase) ? "TRUE" : "FALSE",
            "SESSIONID" or "SID" => sid,
            "INSTANCE" or "CON_ID" => 1,
            "DATABASE_ROLE" => "PRIMARY",
            _ => throw Ora.E(2003),
        });
        Reg(s, "DECODE", -1, -1, a =>
        {
            for (int i = 1; i + 1 < a.Length; i += 2)
                if (a[0] == null ? a[i] == null : a[i] != null && Conv.Compare(a[0], a[i]) == 0) return a[i + 1];
            return a.Length % 2 == 0 ? a[^1] : null;
        });
        Reg(s, "TO_CHAR", 1, 3, a => a[0] is string str ? (Conv.TryDate(str, out var d) ? DateFormat.Format(d, Arg(a, 1) ?? s.Nls()) : str)
            : a[0] == null ? null : Arg(a, 1) == null ? Str(a[0]) : NumberFormat.Format(Conv.Dec(a[0]), Arg(a, 1)));
        foreach (var name in new[] { "TO_DATE", "TO_TIMESTAMP" })
            Reg(s, name, 1, 3, a => a[0] == null ? null : Conv.DbDate(DateFormat.Parse(Str(a[0]), Arg(a, 1), s.Nls)));
        // The format model itself is never applied: passing one only strips commas, dollar signs
        // and spaces before a plain decimal parse. Oracle reads the text according to the model's
        // elements.
        Reg(s, "TO_NUMBER", 1, 3, a => a[0] == null ? null : decimal.TryParse(Arg(a, 1) == null ? Str(a[0]).Trim() : Regex.Replace(Str(a[0]), "[,$ ]", ""),
            NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : throw Ora.E(1722));
        Reg(s, "TRUNC", 1, 2, a =>
        {
            if (a[0] is string str && Conv.TryDate(str, out var d)) return Conv.DbDate(DateFormat.Trunc(d, Arg(a, 1) ?? "DD"));
            if (a[0] == null) return null;
            decimal f = (decimal)Math.Pow(10, a.Length > 1 && a[1] != null ? (int)Conv.Dec(a[1]) : 0);
            return decimal.Truncate(Conv.Dec(a[0]) * f) / f;
        });
        Reg(s, "SUBSTR", 2, 3, a =>
        {
            string str = Str(a[0]);
            if (str == null || a[1] == null || (a.Length > 2 && a[2] == null)) return null;
            int p = (int)Conv.Dec(a[1]), start = p > 0 ? p - 1 : p == 0 ? 0 : str.Length + p, len = a.Length > 2 ? (int)Conv.Dec(a[2]) : str.Length;
            return start < 0 || start >= str.Length || len < 1 ? null : str.Substring(start, Math.Min(len, str.Length - start));
        });
        Reg(s, "STANDIN_SEQ", 3, 3, a => s.Sequence(Str(a[0]), Str(a[1]), Conv.Dec(a[2]) != 0));
        Reg(s, "STANDIN_CALL", -1, -1, a => PlSql.CallFunction(s, Str(a[0]), a.Skip(1).ToArray()));
        Reg(s, "STANDIN_TYPE", 2, 2, a => TypeInfo.Part(Str(a[0]), Str(a[1])));
        Reg(s, "STANDIN_CONS", 4, 4, a =>
        {
            var m = Regex.Match(Str(a[2]) ?? "", @"CONSTRAINT\s+""?(\w+)""?\s+PRIMARY\s+KEY", RegexOptions.IgnoreCase);
            return Str(a[0]) == "P" ? (m.Success ? m.Groups[1].Value : "SYS_C_" + Str(a[1]) + "_PK")
                : "SYS_C_" + Str(a[1]) + "_" + Str(a[0]) + (Str(a[0]) == "U" ? Regex.Match(Str(a[3]) ?? "", @"\d+$").Value : Str(a[3]));
        });
    }
}

/// <summary>Oracle datetime format models for TO_CHAR / TO_DATE: the common elements.</summary>
internal static class DateFormat
{
    private static readonly string[] Elements = { "YYYY", "RRRR", "YY", "RR", "MONTH", "MON", "MM", "DDD", "DD", "DAY", "DY", "HH24", "HH12", "HH", "MI", "SS", "FF", "AM", "PM", "FM" };
    private static readonly CultureInfo Ci = CultureInfo.InvariantCulture;

    private static string Next(string fmt, int i) => Elements.FirstOrDefault(e => string.Compare(fmt, i, e, 0, e.Length, StringComparison.OrdinalIgnoreCase) == 0);

    /// <summary>MON/Mon/mon: upper, capitalised or lower case as the format element is written.</summary>
    private static string Cased(string v, string fmt, int i) => char.IsLower(fmt[i]) ? v.ToLowerInvariant()
        : i + 1 < fmt.Length && char.IsLower(fmt[i + 1]) ? v[..1] + v[1..].ToLowerInvariant() : v.ToUpperInvariant();

    public static string Format(DateTime d, string fmt)
    {
        var sb = new StringBuilder();
        bool fm = false;
        for (int i = 0; i < fmt.Length;)
        {
            string el = Next(fmt, i);
            if (fmt[i] == '"')
            {
                int e = fmt.IndexOf('"', i + 1);
                e = e < 0 ? fmt.Length : e;
                sb.Append(fmt, i + 1, e - i - 1);
                i = e + 1;
                continue;
            }
            if (el == null) { sb.Append(fmt[i++]); continue; }
            string N(int v) => fm ? v.ToString(Ci) : v.ToString("00", Ci);
            fm ^= el == "FM";
            sb.Append(el switch
            {
                "YYYY" or "RRRR" => d.Year.ToString("0000", Ci),
                "YY" or "RR" => (d.Year % 100).ToString("00", Ci),
                "MONTH" => Cased(fm ? d.ToString("MMMM", Ci) : d.ToString("MMMM", Ci).PadRight(9), fmt, i),
                "MON" => Cased(d.ToString("MMM", Ci), fmt, i),
                "MM" => N(d.Month),
                "DDD" => d.DayOfYear.ToString("000", Ci),
                "DD" => N(d.Day),
                "DAY" => Cased(fm ? d.DayOfWeek.ToString() : d.DayOfWeek.ToString().PadRight(9), fmt, i),
                "DY" => Cased(d.ToString("ddd", Ci), fmt, i),
                "HH24" => N(d.Hour),
                "HH12" or "HH" => N(d.Hour % 12 == 0 ? 12 : d.Hour % 12),
                "MI" => N(d.Minute),
                "SS" => N(d.Second),
                "FF" => d.ToString("ffffff", Ci),
                "AM" or "PM" => Cased(d.Hour < 12 ? "AM" : "PM", fmt, i),
                _ => "",
            });
            i += el.Length;
        }
        return sb.ToString();
    }

    /// <summary>Parses with the format, or without one with NLS_DATE_FORMAT (asked of <paramref name="nls"/> only then), then the ISO form SQLite keeps.</summary>
    public static DateTime Parse(string s, string fmt, Func<string> nls)
    {
        string model = fmt ?? nls();
        try
        {
            return Parse(s, model);
        }
        catch (OracleException) when (fmt == null && Conv.TryDate(s, out _))
        {
            return Conv.Date(s);
        }
    }

    private static DateTime Parse(string s, string fmt)
    {
        int y = DateTime.Now.Year, mo = DateTime.Now.Month, d = 1, h = 0, mi = 0, se = 0, frac = 0, p = 0;
        bool? pm = null;
        int Num(int max)
        {
            while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
            int st = p;
            while (p < s.Length && p - st < max && char.IsDigit(s[p])) p++;
            return p > st ? int.Parse(s[st..p], Ci) : throw Ora.E(1858, "a non-numeric character was found where a numeric was expected");
        }
        for (int i = 0; i < fmt.Length;)
        {
            string el = Next(fmt, i);
            if (el == null)
            {
                if (p < s.Length && !char.IsLetterOrDigit(s[p])) p++;
                else if (!char.IsWhiteSpace(fmt[i]) && fmt[i] != '"') throw Ora.E(1861);
                i++;
                continue;
            }
            switch (el)
            {
                case "YYYY": case "RRRR": y = Num(4); break;
                // YY is treated like RR here, so values below 50 land in the 2000s and the rest in
                // the 1900s. Oracle takes the century from the current year for YY, so '99'
                // becomes 2099 there.
                case "YY": case "RR": y = Num(2); y += y < 50 ? 2000 : 1900; break;
                case "MM": mo = Num(2); break;
                case "MON": case "MONTH":
                    while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
                    mo = Enumerable.Range(1, 12).FirstOrDefault(m => s.Length - p >= 3 && string.Compare(s, p, Ci.DateTimeFormat.GetAbbreviatedMonthName(m), 0, 3, StringComparison.OrdinalIgnoreCase) == 0);
                    if (mo == 0) throw Ora.E(1843, "not a valid month");
                    string full = Ci.DateTimeFormat.GetMonthName(mo);
                    p += string.Compare(s, p, full, 0, full.Length, StringComparison.OrdinalIgnoreCase) == 0 ? full.Length : 3;
                    break;
                case "DD": d = Num(2); break;
                case "HH24": case "HH": case "HH12": h = Num(2); break;
                case "MI": mi = Num(2); break;
                case "SS": se = Num(2); break;
                case "FF":
                    int st = p;
                    while (p < s.Length && char.IsDigit(s[p])) p++;
                    frac = p > st ? int.Parse(s[st..Math.Min(p, st + 7)].PadRight(7, '0'), Ci) : 0;
                    break;
                case "AM": case "PM":
                    while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
                    pm = p < s.Length && char.ToUpperInvariant(s[p]) == 'P';
                    p += 2;
                    break;
            }
            i += el.Length;
        }
        if (p < s.TrimEnd().Length) throw Ora.E(1830);
        try
        {
            return new DateTime(y, mo, d, pm == null ? h : h % 12 + (pm.Value ? 12 : 0), mi, se).AddTicks(frac);
        }
        catch (ArgumentOutOfRangeException)
        {
            throw Ora.E(1847, "day of month must be between 1 and last day of month");
        }
    }

    /// <summary>
    /// Any format not matched below truncates to the day in this stub. Oracle also accepts models
    /// such as Q, IW and D, and raises an error for unknown ones.
    /// </summary>
    public static DateTime Trunc(DateTime d, string fmt) => fmt.ToUpperInvariant() switch
    {
        "YYYY" or "YEAR" or "YY" or "RRRR" or "RR" => new DateTime(d.Year, 1, 1),
        "MM" or "MONTH" or "MON" => new DateTime(d.Year, d.Month, 1),
        "HH" or "HH24" => d.Date.AddHours(d.Hour),
        "MI" => d.Date.AddMinutes((int)d.TimeOfDay.TotalMinutes),
        "SS" => d.AddTicks(-(d.Ticks % TimeSpan.TicksPerSecond)),
        _ => d.Date,
    };
}

/// <summary>Oracle number format models for TO_CHAR: 9, 0, '.', D, ',', G, FM, $.</summary>
internal static class NumberFormat
{
    public static string Format(decimal v, string fmt)
    {
        bool fm = fmt.StartsWith("FM", StringComparison.OrdinalIgnoreCase);
        string f = (fm ? fmt[2..] : fmt).Replace("$", ""), cur = fmt.Contains('$') ? "$" : "";
        int dot = f.IndexOfAny(new[] { '.', 'D', 'd' });
        string ip = dot < 0 ? f : f[..dot], fp = dot < 0 ? "" : f[(dot + 1)..];
        string pattern = ip.Replace('9', '#').Replace('G', ',').Replace('g', ',') + (fp.Length > 0 ? "." + new string('0', fp.Length) : "");
        string r = Math.Abs(v).ToString(pattern.Contains('0') || pattern.Contains('#') ? pattern : "#" + pattern, CultureInfo.InvariantCulture);
        if (r.Replace(",", "").Replace(".", "").Length > ip.Replace(",", "").Replace("G", "").Length + fp.Length) return new string('#', fmt.Length + 1);
        r = (v < 0 ? "-" : "") + cur + r;
        return fm ? r : r.PadLeft(f.Length + cur.Length + 1);
    }
}
