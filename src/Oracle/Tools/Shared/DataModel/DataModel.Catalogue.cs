/*
 * Builds the static catalogue entry for each listed object type from SQL fragments over the ALL_
 * views. The static constructor calls Add directly or through AddCodeObject. Add wraps the query
 * text, an optional owner column and the keyed WHERE clauses into one DataModelSQL. It then builds
 * a data table whose columns are typed from s_columnTypes and whose query is the same for every
 * DatabaseVersion, sorts its view by the given columns, registers the entry in s_objectTypes and
 * passes it to DataColumnMapping. The fragments are constants joined by concatenation, so each
 * entry's column list has to match the names and aliases its SELECT returns.
 */
using System;
using System.Collections.Generic;

namespace Oracle.Tools.Shared.DataModel
{
    /// <summary>
    /// The entries of the catalogue: the object types that the data explorer lists, each with the SQL over the ALL_ views
    /// that fills its data table. The texts carry the markers that DataModelConnection replaces: "&lt;WHERECLAUSE&gt;" by
    /// the WHERE of the restrictions (or of the schemas to fetch) and "&lt;AND&gt;" by AND before the entry's own conditions.
    /// </summary>
    public static partial class DataModel
    {
        /// <summary>
        /// The marker sits inside double quotes in the text; entries with no conditions of their
        /// own use this form, as for users, sequences and synonyms.
        /// </summary>
        private const string Where = "\"<WHERECLAUSE>\"";
        /// <summary>
        /// Used where the entry's own conditions follow, appended straight after the trailing
        /// space, e.g. WhereAnd + "SELTAB.TABLE_TYPE IS NULL".
        /// </summary>
        private const string WhereAnd = "\"<WHERECLAUSE>\"\"<AND>\" ";

        /// <summary>
        /// Ends at an open comparison, so AddCodeObject closes it with a quoted object type. The
        /// outer join keeps objects that have no row in ALL_PLSQL_OBJECT_SETTINGS, and their
        /// PLSQL_DEBUG comes back null.
        /// </summary>
        private const string CodeObjects =
            "SELECT SELTAB.OWNER, SELTAB.OBJECT_NAME, SELTAB.STATUS, S.PLSQL_DEBUG\r\n" +
            "FROM ALL_OBJECTS SELTAB LEFT OUTER JOIN ALL_PLSQL_OBJECT_SETTINGS S\r\n" +
            "ON (S.OWNER = SELTAB.OWNER AND S.NAME = SELTAB.OBJECT_NAME AND S.TYPE = SELTAB.OBJECT_TYPE)\r\n" + WhereAnd + "SELTAB.OBJECT_TYPE = ";

        /// <summary>
        /// Holds only a select list with no FROM; the table column and view column entries append
        /// their own FROM and join.
        /// </summary>
        private const string Columns =
            "SELECT SELTAB.OWNER, SELTAB.TABLE_NAME, SELTAB.COLUMN_NAME, SELTAB.DATA_TYPE, SELTAB.DATA_TYPE_MOD, SELTAB.DATA_TYPE_OWNER, SELTAB.COLUMN_ID,\r\n" +
            "SELTAB.DATA_LENGTH, SELTAB.DATA_PRECISION, SELTAB.DATA_SCALE, SELTAB.NULLABLE, SELTAB.DATA_DEFAULT, SELTAB.IDENTITY_COLUMN\r\n";

        /// <summary>
        /// Starts in the middle of a select list, so each user prefixes SELECT, its own leading
        /// columns and a comma. DATA_LEVEL = 0 keeps only top-level arguments, and rows with a null
        /// DATA_TYPE are dropped. DATA_TYPE_NAME falls back to DATA_TYPE when TYPE_NAME is null.
        /// </summary>
        private const string Arguments =
            "SELTAB.ARGUMENT_NAME, SELTAB.POSITION, SELTAB.IN_OUT, SELTAB.DATA_TYPE, NVL(SELTAB.TYPE_NAME, SELTAB.DATA_TYPE) DATA_TYPE_NAME, SELTAB.TYPE_OWNER,\r\n" +
            "SELTAB.DATA_LENGTH, SELTAB.DATA_PRECISION, SELTAB.DATA_SCALE, SELTAB.TYPE_NAME, SELTAB.TYPE_SUBNAME, SELTAB.PLS_TYPE, SELTAB.DEFAULTED\r\n" +
            "FROM ALL_ARGUMENTS SELTAB " + WhereAnd + "SELTAB.DATA_LEVEL = 0 AND SELTAB.DATA_TYPE IS NOT NULL";

        /// <summary>
        /// Like CodeObjects, ends at an open comparison that callers close with 'TABLE' or 'VIEW'.
        /// </summary>
        private const string Triggers =
            "SELECT SELTAB.TABLE_OWNER, SELTAB.TABLE_NAME, SELTAB.OWNER, SELTAB.TRIGGER_NAME, SELTAB.STATUS, S.PLSQL_DEBUG, SELTAB.BASE_OBJECT_TYPE\r\n" +
            "FROM ALL_TRIGGERS SELTAB LEFT OUTER JOIN ALL_PLSQL_OBJECT_SETTINGS S\r\n" +
            "ON (S.OWNER = SELTAB.OWNER AND S.NAME = SELTAB.TRIGGER_NAME AND S.TYPE = 'TRIGGER')\r\n" + WhereAnd + "SELTAB.BASE_OBJECT_TYPE = ";

        /// <summary>
        /// Names the columns of Arguments by their output names and in the same order
        /// (DATA_TYPE_NAME is the alias of the NVL), for the data tables built on that select.
        /// </summary>
        private const string ArgumentColumns = "ARGUMENT_NAME, POSITION, IN_OUT, DATA_TYPE, DATA_TYPE_NAME, TYPE_OWNER, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, TYPE_NAME, TYPE_SUBNAME, PLS_TYPE, DEFAULTED";
        /// <summary>
        /// Output columns of the Triggers select, shared by the three trigger entries.
        /// </summary>
        private const string TriggerColumns = "TABLE_OWNER, TABLE_NAME, OWNER, TRIGGER_NAME, STATUS, PLSQL_DEBUG, BASE_OBJECT_TYPE";
        /// <summary>
        /// Output columns of the Columns select, shared by the table column and view column
        /// entries.
        /// </summary>
        private const string TableColumns = "OWNER, TABLE_NAME, COLUMN_NAME, DATA_TYPE, DATA_TYPE_MOD, DATA_TYPE_OWNER, COLUMN_ID, DATA_LENGTH, DATA_PRECISION, DATA_SCALE, NULLABLE, DATA_DEFAULT, IDENTITY_COLUMN";

        /// <summary>
        /// Binds are positional: :1 is the schema here, and entries extend the clause with :2 and
        /// later binds for the name, the parent or the subprogram id.
        /// </summary>
        private const string OwnerIs = "SELTAB.OWNER = :1";
        /// <summary>
        /// Used by entries whose schema restriction applies to the owner of the table rather than
        /// to the owner of the object itself.
        /// </summary>
        private const string TableOwnerIs = "SELTAB.TABLE_OWNER = :1";

        // The columns that are not strings
        private static readonly Dictionary<string, System.Type> s_columnTypes = new Dictionary<string, System.Type>
        {
            { "COLUMN_ID", typeof(int) }, { "DATA_LENGTH", typeof(int) }, { "DATA_PRECISION", typeof(int) }, { "DATA_SCALE", typeof(int) },
            { "POSITION", typeof(int) }, { "COLUMN_POSITION", typeof(int) }, { "OVERLOAD", typeof(uint) }
        };

        /// <summary>
        /// Static field initializers such as s_columnTypes run before this body, so Add can already
        /// look column types up.
        /// </summary>
        static DataModel()
        {
            // One query shared by the Schema and User entries, which also register the same name
            // restriction under different object types.
            string users = "SELECT SELTAB.USERNAME\r\nFROM ALL_USERS SELTAB " + Where;
            Add(OracleDDEXObjectTypes.OraDDEX_Schema, SchemaObjectType.Undefined, "USERNAME", "USERNAME", users, null, (DataModelSQL.ObjectNameSubKey, "SELTAB.USERNAME = :1"));
            Add(OracleDDEXObjectTypes.OraDDEX_User, SchemaObjectType.Undefined, "USERNAME", "USERNAME", users, null, (DataModelSQL.ObjectNameSubKey, "SELTAB.USERNAME = :1"));

            // TABLE_KIND is the constant 'RELATIONAL'. TABLE_TYPE IS NULL excludes object tables,
            // and the NESTED and SECONDARY tests drop rows flagged as nested or secondary. The
            // entry can be restricted to a whole schema (:1) or to one table (:1, :2).
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalTable, SchemaObjectType.RelationalTable, "OWNER, TABLE_NAME",
                "OWNER, TABLE_NAME, TABLE_KIND, TABLE_TYPE_OWNER, TABLE_TYPE, TEMPORARY",
                "SELECT SELTAB.OWNER, SELTAB.TABLE_NAME, 'RELATIONAL' TABLE_KIND, SELTAB.TABLE_TYPE_OWNER, SELTAB.TABLE_TYPE, SELTAB.TEMPORARY\r\n" +
                "FROM ALL_ALL_TABLES SELTAB " + WhereAnd + "SELTAB.TABLE_TYPE IS NULL AND SELTAB.NESTED = 'NO' AND SELTAB.SECONDARY = 'N'",
                null, (DataModelSQL.SchemaKey, OwnerIs), (DataModelSQL.SchemaNameKey, OwnerIs + " AND SELTAB.TABLE_NAME = :2"));
            // Follows the same pattern for views: VIEW_TYPE IS NULL keeps only views that are not
            // object views.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalView, SchemaObjectType.RelationalView, "OWNER, VIEW_NAME",
                "OWNER, VIEW_NAME, VIEW_KIND, VIEW_TYPE_OWNER, VIEW_TYPE",
                "SELECT SELTAB.OWNER, SELTAB.VIEW_NAME, 'RELATIONAL' VIEW_KIND, SELTAB.VIEW_TYPE_OWNER, SELTAB.VIEW_TYPE\r\n" +
                "FROM ALL_VIEWS SELTAB " + WhereAnd + "SELTAB.VIEW_TYPE IS NULL",
                null, (DataModelSQL.SchemaKey, OwnerIs), (DataModelSQL.SchemaNameKey, OwnerIs + " AND SELTAB.VIEW_NAME = :2"));
            // The join to ALL_TABLES limits ALL_TAB_COLUMNS to columns of tables. COLUMN_ID is
            // typed int, so the sort is numeric and column 10 follows 9 rather than 1.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalTableColumn, SchemaObjectType.Undefined, "OWNER, TABLE_NAME, COLUMN_ID", TableColumns,
                Columns + "FROM ALL_TAB_COLUMNS SELTAB, ALL_TABLES T " + WhereAnd + "T.OWNER = SELTAB.OWNER AND T.TABLE_NAME = SELTAB.TABLE_NAME",
                null, (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.TABLE_NAME = :2"));
            // Same as the table columns, but joined to ALL_VIEWS on VIEW_NAME, so only view
            // columns remain.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalViewColumn, SchemaObjectType.Undefined, "OWNER, TABLE_NAME, COLUMN_ID", TableColumns,
                Columns + "FROM ALL_TAB_COLUMNS SELTAB, ALL_VIEWS T " + WhereAnd + "T.OWNER = SELTAB.OWNER AND T.VIEW_NAME = SELTAB.TABLE_NAME",
                null, (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.TABLE_NAME = :2"));

            // The four code object types share one query and differ only in the OBJECT_TYPE
            // literal.
            AddCodeObject(OracleDDEXObjectTypes.OraDDEX_Procedure, SchemaObjectType.StoredProcedure, "PROCEDURE");
            AddCodeObject(OracleDDEXObjectTypes.OraDDEX_Function, SchemaObjectType.Function, "FUNCTION");
            AddCodeObject(OracleDDEXObjectTypes.OraDDEX_Package, SchemaObjectType.Package, "PACKAGE");
            AddCodeObject(OracleDDEXObjectTypes.OraDDEX_PackageBody, SchemaObjectType.PackageBody, "PACKAGE BODY");
            // One row per packaged subprogram. SUBPROGRAM_ID becomes OVERLOAD, typed uint.
            // IS_PROCEDURE is 'N' when an argument exists at POSITION 0, which ALL_ARGUMENTS uses
            // for a function's return value. QUALIFIED_NAME joins the name and the id, e.g. GET
            // with id 3 gives GET#3. The last restriction binds four values: owner, package,
            // subprogram name and id.
            Add(OracleDDEXObjectTypes.OraDDEX_PackageMethod, SchemaObjectType.Undefined, "OWNER, PACKAGE_NAME, OBJECT_NAME, OVERLOAD",
                "OWNER, PACKAGE_NAME, OBJECT_NAME, OVERLOAD, IS_PROCEDURE, QUALIFIED_NAME",
                "SELECT SELTAB.OWNER, SELTAB.OBJECT_NAME PACKAGE_NAME, SELTAB.PROCEDURE_NAME OBJECT_NAME, SELTAB.SUBPROGRAM_ID OVERLOAD,\r\n" +
                "CASE WHEN EXISTS (SELECT 1 FROM ALL_ARGUMENTS A WHERE A.OWNER = SELTAB.OWNER AND A.PACKAGE_NAME = SELTAB.OBJECT_NAME\r\n" +
                "AND A.SUBPROGRAM_ID = SELTAB.SUBPROGRAM_ID AND A.POSITION = 0) THEN 'N' ELSE 'Y' END IS_PROCEDURE,\r\n" +
                "SELTAB.PROCEDURE_NAME || '#' || SELTAB.SUBPROGRAM_ID QUALIFIED_NAME\r\n" +
                "FROM ALL_PROCEDURES SELTAB " + WhereAnd + "SELTAB.OBJECT_TYPE = 'PACKAGE' AND SELTAB.PROCEDURE_NAME IS NOT NULL",
                null, (DataModelSQL.SchemaKey, OwnerIs), (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.OBJECT_NAME = :2"),
                (DataModelSQL.SchemaParentNameIdKey, OwnerIs + " AND SELTAB.OBJECT_NAME = :2 AND SELTAB.PROCEDURE_NAME = :3 AND SELTAB.SUBPROGRAM_ID = :4"));

            // Appends PACKAGE_NAME IS NULL after the conditions that end Arguments, keeping only
            // standalone subprograms.
            string methodArguments = "SELECT SELTAB.OWNER, SELTAB.OBJECT_NAME, " + Arguments + " AND SELTAB.PACKAGE_NAME IS NULL";
            // Procedure and function parameters use identical SQL and columns; the parent
            // restriction on owner and OBJECT_NAME selects the subprogram.
            Add(OracleDDEXObjectTypes.OraDDEX_StoredProcedureParameter, SchemaObjectType.Undefined, "OWNER, OBJECT_NAME, POSITION",
                "OWNER, OBJECT_NAME, " + ArgumentColumns, methodArguments, null, (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.OBJECT_NAME = :2"));
            Add(OracleDDEXObjectTypes.OraDDEX_FunctionParameter, SchemaObjectType.Undefined, "OWNER, OBJECT_NAME, POSITION",
                "OWNER, OBJECT_NAME, " + ArgumentColumns, methodArguments, null, (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.OBJECT_NAME = :2"));
            // Builds QUALIFIED_NAME as OBJECT_NAME || '#' || SUBPROGRAM_ID, the same form as the
            // package method entry, so a parameter row carries its method's value, e.g. GET#3 for
            // both.
            Add(OracleDDEXObjectTypes.OraDDEX_PackageStoredProcedureParameter, SchemaObjectType.Undefined, "OWNER, PACKAGE_NAME, OBJECT_NAME, OVERLOAD, POSITION",
                "OWNER, PACKAGE_NAME, OBJECT_NAME, OVERLOAD, QUALIFIED_NAME, " + ArgumentColumns,
                "SELECT SELTAB.OWNER, SELTAB.PACKAGE_NAME, SELTAB.OBJECT_NAME, SELTAB.SUBPROGRAM_ID OVERLOAD,\r\n" +
                "SELTAB.OBJECT_NAME || '#' || SELTAB.SUBPROGRAM_ID QUALIFIED_NAME, " + Arguments,
                null, (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.PACKAGE_NAME = :2"),
                (DataModelSQL.SchemaParentNameIdKey, OwnerIs + " AND SELTAB.PACKAGE_NAME = :2 AND SELTAB.OBJECT_NAME = :3 AND SELTAB.SUBPROGRAM_ID = :4"));

            // ALL_SEQUENCES names its owner SEQUENCE_OWNER, aliased here to OWNER, so OwnerIs does
            // not fit. The clauses and the owner column argument refer to SEQUENCE_OWNER instead.
            Add(OracleDDEXObjectTypes.OraDDEX_Sequence, SchemaObjectType.Sequence, "OWNER, SEQUENCE_NAME", "OWNER, SEQUENCE_NAME",
                "SELECT SELTAB.SEQUENCE_OWNER OWNER, SELTAB.SEQUENCE_NAME\r\nFROM ALL_SEQUENCES SELTAB " + Where, "SELTAB.SEQUENCE_OWNER",
                (DataModelSQL.SchemaKey, "SELTAB.SEQUENCE_OWNER = :1"), (DataModelSQL.SchemaNameKey, "SELTAB.SEQUENCE_OWNER = :1 AND SELTAB.SEQUENCE_NAME = :2"));
            // REFOBJTYPE is the smallest object type among the objects the synonym points to,
            // bodies excluded, so a package that has a body yields PACKAGE. It is null when no
            // matching object is found in ALL_OBJECTS.
            Add(OracleDDEXObjectTypes.OraDDEX_Synonym, SchemaObjectType.Synonym, "OWNER, SYNONYM_NAME",
                "OWNER, SYNONYM_NAME, TABLE_OWNER, TABLE_NAME, DB_LINK, REFOBJTYPE",
                "SELECT SELTAB.OWNER, SELTAB.SYNONYM_NAME, SELTAB.TABLE_OWNER, SELTAB.TABLE_NAME, SELTAB.DB_LINK,\r\n" +
                "(SELECT MIN(O.OBJECT_TYPE) FROM ALL_OBJECTS O WHERE O.OWNER = SELTAB.TABLE_OWNER AND O.OBJECT_NAME = SELTAB.TABLE_NAME\r\n" +
                "AND O.OBJECT_TYPE NOT IN ('PACKAGE BODY', 'TYPE BODY')) REFOBJTYPE\r\nFROM ALL_SYNONYMS SELTAB " + Where,
                null, (DataModelSQL.SchemaKey, OwnerIs), (DataModelSQL.SchemaNameKey, OwnerIs + " AND SELTAB.SYNONYM_NAME = :2"));

            // Lists table triggers by the trigger's own owner and name.
            Add(OracleDDEXObjectTypes.OraDDEX_TableTriggerMain, SchemaObjectType.TableTrigger, "OWNER, TRIGGER_NAME", TriggerColumns, Triggers + "'TABLE'",
                null, (DataModelSQL.SchemaKey, OwnerIs), (DataModelSQL.SchemaNameKey, OwnerIs + " AND SELTAB.TRIGGER_NAME = :2"));
            // Same query as the entry above, but restricted by the owner and name of the table the
            // trigger is on, with TABLE_OWNER given as the owner column.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalTableTrigger, SchemaObjectType.Undefined, "TABLE_OWNER, TABLE_NAME, TRIGGER_NAME", TriggerColumns,
                Triggers + "'TABLE'", "SELTAB.TABLE_OWNER", (DataModelSQL.SchemaParentKey, TableOwnerIs + " AND SELTAB.TABLE_NAME = :2"));
            // Same as the table triggers, but for triggers whose base object is a view.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalViewTrigger, SchemaObjectType.Undefined, "TABLE_OWNER, TABLE_NAME, TRIGGER_NAME", TriggerColumns,
                Triggers + "'VIEW'", "SELTAB.TABLE_OWNER", (DataModelSQL.SchemaParentKey, TableOwnerIs + " AND SELTAB.TABLE_NAME = :2"));
            // Returns one row per indexed column, with GENERATED taken from ALL_INDEXES. The sort
            // ends with COLUMN_POSITION, typed int, so the columns of an index come in their
            // numeric order.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalTableIndex, SchemaObjectType.Undefined, "TABLE_OWNER, TABLE_NAME, INDEX_NAME, COLUMN_POSITION",
                "TABLE_OWNER, TABLE_NAME, OWNER, INDEX_NAME, COLUMN_NAME, COLUMN_POSITION, GENERATED",
                "SELECT SELTAB.TABLE_OWNER, SELTAB.TABLE_NAME, SELTAB.INDEX_OWNER OWNER, SELTAB.INDEX_NAME, SELTAB.COLUMN_NAME, SELTAB.COLUMN_POSITION, I.GENERATED\r\n" +
                "FROM ALL_IND_COLUMNS SELTAB, ALL_INDEXES I " + WhereAnd + "I.OWNER = SELTAB.INDEX_OWNER AND I.INDEX_NAME = SELTAB.INDEX_NAME",
                "SELTAB.TABLE_OWNER", (DataModelSQL.SchemaParentKey, TableOwnerIs + " AND SELTAB.TABLE_NAME = :2"));
            // The constraint type holds the names of the ConstraintType restriction (PrimaryKey, Unique, ForeignKey, Check),
            // which DataModelConnection searches the fetched rows with; the WHERE compares the letter it binds.
            Add(OracleDDEXObjectTypes.OraDDEX_RelationalTableConstraint, SchemaObjectType.Undefined, "OWNER, TABLE_NAME, CONSTRAINT_TYPE, CONSTRAINT_NAME, POSITION",
                "OWNER, CONSTRAINT_NAME, CONSTRAINT_TYPE, TABLE_OWNER, TABLE_NAME, STATUS, R_OWNER, R_TABLE_NAME, COLUMN_NAME, POSITION, R_COLUMN_NAME",
                "SELECT SELTAB.OWNER, SELTAB.CONSTRAINT_NAME,\r\n" +
                "DECODE(SELTAB.CONSTRAINT_TYPE, 'P', 'PrimaryKey', 'U', 'Unique', 'R', 'ForeignKey', 'C', 'Check') CONSTRAINT_TYPE,\r\n" +
                "SELTAB.OWNER TABLE_OWNER, SELTAB.TABLE_NAME, SELTAB.STATUS, SELTAB.R_OWNER, R.TABLE_NAME R_TABLE_NAME, C.COLUMN_NAME, C.POSITION, RC.COLUMN_NAME R_COLUMN_NAME\r\n" +
                "FROM ALL_CONSTRAINTS SELTAB\r\n" +
                "LEFT OUTER JOIN ALL_CONS_COLUMNS C ON (C.OWNER = SELTAB.OWNER AND C.CONSTRAINT_NAME = SELTAB.CONSTRAINT_NAME AND C.TABLE_NAME = SELTAB.TABLE_NAME)\r\n" +
                "LEFT OUTER JOIN ALL_CONSTRAINTS R ON (R.OWNER = SELTAB.R_OWNER AND R.CONSTRAINT_NAME = SELTAB.R_CONSTRAINT_NAME)\r\n" +
                "LEFT OUTER JOIN ALL_CONS_COLUMNS RC ON (RC.OWNER = R.OWNER AND RC.CONSTRAINT_NAME = R.CONSTRAINT_NAME AND RC.POSITION = C.POSITION)\r\n" +
                WhereAnd + "SELTAB.CONSTRAINT_TYPE IN ('P', 'U', 'R', 'C')",
                null, (DataModelSQL.SchemaParentKey, OwnerIs + " AND SELTAB.TABLE_NAME = :2"),
                (DataModelSQL.SchemaParentKey + DataModelSQL.ConstraintTypeSubKey, OwnerIs + " AND SELTAB.TABLE_NAME = :2 AND SELTAB.CONSTRAINT_TYPE = :3"));
        }

        /// <summary>
        /// Closes CodeObjects with the object type in quotes, e.g. SELTAB.OBJECT_TYPE = 'PACKAGE
        /// BODY', and registers an entry that can be restricted by owner, or by owner and name.
        /// </summary>
        private static void AddCodeObject(OracleDDEXObjectTypes ddexType, SchemaObjectType schemaType, string objectType)
        {
            Add(ddexType, schemaType, "OWNER, OBJECT_NAME", "OWNER, OBJECT_NAME, STATUS, PLSQL_DEBUG", CodeObjects + "'" + objectType + "'",
                null, (DataModelSQL.SchemaKey, OwnerIs), (DataModelSQL.SchemaNameKey, OwnerIs + " AND SELTAB.OBJECT_NAME = :2"));
        }

        /// <summary>
        /// Adds the entry of an object type: its data table of the given columns, filled by the same SQL for every database version,
        /// and its data view sorted by the given columns (the restriction columns first, in the order of the restriction keys).
        /// </summary>
        private static void Add(OracleDDEXObjectTypes ddexType, SchemaObjectType schemaType, string sort, string columns, string text,
                                string ownerColumn, params (string Key, string Clause)[] whereClauses)
        {
            // SchemaIndependent is true only for the Schema and User entries.
            var sql = new DataModelSQL
            {
                Text = text,
                OwnerColumn = ownerColumn,
                SchemaIndependent = ddexType == OracleDDEXObjectTypes.OraDDEX_Schema || ddexType == OracleDDEXObjectTypes.OraDDEX_User
            };
            // Each tuple maps a restriction key to its WHERE clause; the constraint entry uses a
            // key built by concatenating two key constants.
            foreach (var (key, clause) in whereClauses)
            {
                sql.WhereClauses.Add(key, clause);
            }

            // The table name is the enum name without its prefix, e.g. OraDDEX_RelationalTable
            // gives RelationalTable. This requires every enum name passed here to start with
            // OraDDEX_.
            var table = new DataModelDataTable { Name = ddexType.ToString().Substring("OraDDEX_".Length) };
            // Every DatabaseVersion points to the same DataModelSQL object, and no DBA query is
            // set for any version.
            foreach (DatabaseVersion version in Enum.GetValues(typeof(DatabaseVersion)))
            {
                table.SQLs[version] = sql;
                table.DBASQLs[version] = null;
            }
            // Names are split on commas and trimmed, so spacing in the lists does not matter. A
            // name missing from s_columnTypes gets string, e.g. OVERLOAD gets uint while OWNER
            // gets string.
            foreach (string column in columns.Split(','))
            {
                string name = column.Trim();
                System.Type type;
                table.DataColumns.Add(name, new DataModelDataColumn { DDEXName = name, DotNetType = s_columnTypes.TryGetValue(name, out type) ? type : typeof(string) });
            }

            var objectType = new DataModelObjectType
            {
                DDEXType = ddexType,
                SchemaObjectType = schemaType,
                DataModelDataView = new DataModelDataView { DataModelDataTable = table, SortString = sort }
            };
            // DataColumnMapping is initialized with the finished entry only after the entry has
            // been registered.
            s_objectTypes.Add(ddexType, objectType);
            DataColumnMapping.Intialize(objectType);
        }
    }
}
