using System;
using System.Collections.Generic;
using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.Intellisense
{
    /// <summary>
    /// The catalogue of the DESCRIBE queries, by key. Each query takes two positional binds: the object name, then its schema.
    /// Holds the queries of tables, views, synonyms, procedures, functions and packages; the queries of object types and XML
    /// tables (UDTYPE_BASIC, UDT_ATTRIBUTE, UDT_METHODS, UDT_METHOD_RESULTS, XML_Type_Props, XML_Table) come with the data explorer.
    /// </summary>
    public class DescribeSQLs
    {
        private static readonly Lazy<DescribeSQLs> s_instance = new Lazy<DescribeSQLs>(() => new DescribeSQLs());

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
            if (!m_sqls.TryGetValue(key, out string sql))
            {
                throw new KeyNotFoundException(string.Format("No DESCRIBE query '{0}' for database version {1}.", key, dbVersion));
            }
            return sql;
        }
    }
}
