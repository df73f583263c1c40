/*
 * Keeps the DESCRIBE query texts in one process-wide catalogue, reached through Instance and
 * looked up by key with GetSQL. In PACKAGEMETHODS and METHODSARGS the <WHERECLAUSE> marker stands
 * where the WHERE keyword would be and is followed by "AND OWNER = :2", so the caller's
 * replacement must open the WHERE clause and bind :1 itself, as the metadata readers in
 * OracleObjectMetaData do for METHODSARGS. GetSQL does not use the database version to choose a
 * text, so every version gets the same query.
 */
using System;
using System.Collections.Generic;
using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.Intellisense
{
    /// <summary>
    /// The catalogue of the DESCRIBE queries, by key. Each query takes two positional binds: the object name, then its schema.
    /// Holds the queries of tables, views, synonyms, procedures, functions, packages, object types (UDTYPE_BASIC, UDT_ATTRIBUTE,
    /// UDT_METHODS, UDT_METHOD_RESULTS) and XML tables and columns (XML_Table; XML_Type_Props, whose &lt;WHERECLAUSE&gt; is
    /// replaced by the quoted names of the XMLTYPE columns). The database stand-in has neither object types nor XML tables.
    /// </summary>
    public class DescribeSQLs
    {
        /// <summary>
        /// Lazy with a factory builds the catalogue once, on the first read of Instance; by default
        /// only one thread runs the factory, so concurrent first calls share one dictionary.
        /// </summary>
        private static readonly Lazy<DescribeSQLs> s_instance = new Lazy<DescribeSQLs>(() => new DescribeSQLs());

        /// <summary>
        /// Keys compare case-insensitively, so "objtype" and "ObjType" find the same text; a
        /// duplicate key in this initializer would make Add throw when the catalogue is first
        /// built. Texts with "ORDER BY" return rows in catalogue order, such as INTERNAL_COLUMN_ID
        /// for columns or ATTR_NO for type attributes, which readers can rely on.
        /// </summary>
        private readonly Dictionary<string, string> m_sqls = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ObjType", "SELECT OBJECT_TYPE, STATUS FROM ALL_OBJECTS WHERE OBJECT_NAME = :1 AND OWNER = :2 AND SUBOBJECT_NAME IS NULL"
                + " AND OBJECT_TYPE NOT IN ('PACKAGE BODY', 'TYPE BODY', 'INDEX', 'TRIGGER', 'LOB')" },
            { "TableType", "SELECT CASE WHEN TABLE_TYPE IS NULL THEN 'RELATIONAL' WHEN TABLE_TYPE = 'XMLTYPE' THEN 'XML' ELSE 'OBJECT' END AS KIND"
                + " FROM ALL_ALL_TABLES WHERE TABLE_NAME = :1 AND OWNER = :2" },
            { "VIEW_TYPE", "SELECT CASE WHEN VIEW_TYPE IS NULL THEN 'RELATIONAL' WHEN VIEW_TYPE = 'XMLTYPE' THEN 'XML' ELSE 'OBJECT' END AS KIND"
                + " FROM ALL_VIEWS WHERE VIEW_NAME = :1 AND OWNER = :2" },
            { "Relational_Object_Table_View", "SELECT COLUMN_NAME, DATA_TYPE, DATA_TYPE_MOD, DATA_TYPE_OWNER, DATA_PRECISION, DATA_SCALE, DATA_LENGTH,"
                + " CHAR_LENGTH, CHAR_USED, NULLABLE, HIDDEN_COLUMN, USER_GENERATED FROM ALL_TAB_COLS WHERE TABLE_NAME = :1 AND OWNER = :2"
                + " ORDER BY INTERNAL_COLUMN_ID" },
            { "SYNONYM", "SELECT TABLE_OWNER, TABLE_NAME FROM ALL_SYNONYMS WHERE SYNONYM_NAME = :1 AND OWNER = :2" },
            { "Table_Columns", "SELECT COLUMN_NAME FROM ALL_TAB_COLUMNS WHERE TABLE_NAME = :1 AND OWNER = :2 ORDER BY COLUMN_ID" },
            { "PACKAGEMETHODS", "SELECT OWNER, OBJECT_NAME, PROCEDURE_NAME, SUBPROGRAM_ID FROM ALL_PROCEDURES <WHERECLAUSE> AND OWNER = :2"
                + " AND PROCEDURE_NAME IS NOT NULL ORDER BY SUBPROGRAM_ID" },
            { "METHODSARGS", "SELECT OWNER, OBJECT_NAME, PACKAGE_NAME, SUBPROGRAM_ID, POSITION, SEQUENCE, DATA_LEVEL, DATA_PRECISION, DATA_SCALE, ARGUMENT_NAME,"
                + " DATA_TYPE, PLS_TYPE, TYPE_NAME, TYPE_SUBNAME, TYPE_OWNER, IN_OUT, DEFAULTED FROM ALL_ARGUMENTS <WHERECLAUSE> AND OWNER = :2"
                + " ORDER BY OBJECT_NAME, SUBPROGRAM_ID, SEQUENCE" },
            { "XML_Type_Props", "SELECT COLUMN_NAME, XMLSCHEMA, ELEMENT_NAME, STORAGE_TYPE FROM ALL_XML_TAB_COLS WHERE TABLE_NAME = :1 AND OWNER = :2"
                + " AND COLUMN_NAME IN (<WHERECLAUSE>)" },
            { "XML_Table", "SELECT XMLSCHEMA, ELEMENT_NAME, STORAGE_TYPE FROM ALL_XML_TABLES WHERE TABLE_NAME = :1 AND OWNER = :2" },
            { "UDTYPE_BASIC", "SELECT T.TYPE_NAME, T.INCOMPLETE, T.SUPERTYPE_NAME, T.SUPERTYPE_OWNER, T.FINAL, T.INSTANTIABLE, C.COLL_TYPE, C.UPPER_BOUND,"
                + " C.ELEM_TYPE_NAME, C.ELEM_TYPE_MOD, C.ELEM_TYPE_OWNER, C.PRECISION, C.SCALE, C.LENGTH, C.CHAR_USED FROM ALL_TYPES T"
                + " LEFT OUTER JOIN ALL_COLL_TYPES C ON (C.OWNER = T.OWNER AND C.TYPE_NAME = T.TYPE_NAME) WHERE T.TYPE_NAME = :1 AND T.OWNER = :2" },
            { "UDT_ATTRIBUTE", "SELECT ATTR_NAME, ATTR_TYPE_NAME, ATTR_TYPE_MOD, ATTR_TYPE_OWNER, PRECISION, SCALE, LENGTH, CHAR_USED FROM ALL_TYPE_ATTRS"
                + " WHERE TYPE_NAME = :1 AND OWNER = :2 ORDER BY ATTR_NO" },
            { "UDT_METHODS", "SELECT M.METHOD_NAME, M.METHOD_NO, M.OVERRIDING, M.METHOD_TYPE, M.RESULTS, M.PARAMETERS, P.PARAM_NAME, P.PARAM_MODE,"
                + " P.PARAM_TYPE_NAME, P.PARAM_TYPE_MOD, P.PARAM_TYPE_OWNER FROM ALL_TYPE_METHODS M LEFT OUTER JOIN ALL_METHOD_PARAMS P"
                + " ON (P.OWNER = M.OWNER AND P.TYPE_NAME = M.TYPE_NAME AND P.METHOD_NAME = M.METHOD_NAME AND P.METHOD_NO = M.METHOD_NO)"
                + " WHERE M.TYPE_NAME = :1 AND M.OWNER = :2 ORDER BY M.METHOD_NO, P.PARAM_NO" },
            { "UDT_METHOD_RESULTS", "SELECT R.METHOD_NO, R.RESULT_TYPE_NAME, R.RESULT_TYPE_MOD, R.RESULT_TYPE_OWNER, M.INSTANTIABLE FROM ALL_METHOD_RESULTS R"
                + " JOIN ALL_TYPE_METHODS M ON (M.OWNER = R.OWNER AND M.TYPE_NAME = R.TYPE_NAME AND M.METHOD_NO = R.METHOD_NO)"
                + " WHERE R.TYPE_NAME = :1 AND R.OWNER = :2" },
        };

        /// <summary>
        /// The catalogue
        /// </summary>
        public static DescribeSQLs Instance => s_instance.Value;

        /// <summary>
        /// The query of the key for a database of the given version
        /// </summary>
        /// <exception cref="KeyNotFoundException">The catalogue has no query of the key</exception>
        public string GetSQL(string key, DatabaseVersion dbVersion)
        {
            // The version plays no part in the lookup, so any DatabaseVersion value returns the
            // same text for a key that is present.
            if (!m_sqls.TryGetValue(key, out string sql))
            {
                // An unknown key throws rather than returning null; the version appears in the
                // message only to identify the caller's context.
                throw new KeyNotFoundException(string.Format("No DESCRIBE query '{0}' for database version {1}.", key, dbVersion));
            }
            // Markers such as <WHERECLAUSE> are returned unreplaced; replacing them is the
            // caller's job.
            return sql;
        }
    }
}
