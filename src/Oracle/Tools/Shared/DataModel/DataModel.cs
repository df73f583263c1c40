using System;
using System.Collections.Generic;

namespace Oracle.Tools.Shared.DataModel
{
    /// <summary>
    /// The catalogue of the data model: for each DDEX object type, the object type entry with its data view,
    /// data table and the SQL that fills the table. DataModelConnection reads its object lists through it.
    /// </summary>
    public static partial class DataModel
    {
        /// <summary>
        /// One catalogue entry per DDEX object type. The lookup by SchemaObjectType scans the
        /// values, so if two entries share a schema object type, the dictionary's enumeration order
        /// decides which one is returned.
        /// </summary>
        private static readonly Dictionary<OracleDDEXObjectTypes, DataModelObjectType> s_objectTypes = new Dictionary<OracleDDEXObjectTypes, DataModelObjectType>();

        /// <summary>
        /// Returns the names of the DBA_ views that the catalogue's SQL can use instead of the ALL_ views.
        /// </summary>
        public static string[] GetDBAViews()
        {
            // Several tables and versions can name the same DBA view. The ordinal set drops the
            // duplicates and gives a culture-independent order.
            SortedSet<string> views = new SortedSet<string>(StringComparer.Ordinal);
            foreach (DataModelObjectType objectType in s_objectTypes.Values)
            {
                // DBASQLs holds one entry per database version, so a view is listed if any version
                // reads it.
                foreach (DataModelSQL sql in objectType.DataModelDataView.DataModelDataTable.DBASQLs.Values)
                {
                    // A null entry means there is no DBA SQL for that version. An empty DBAView
                    // marks SQL over the ALL_ views, which needs no privilege check.
                    if (sql != null && !string.IsNullOrEmpty(sql.DBAView))
                    {
                        views.Add(sql.DBAView);
                    }
                }
            }
            // When no entry reads a DBA view, the result is an empty array, not null.
            string[] result = new string[views.Count];
            views.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Returns the catalogue entry whose objects are schema objects of the given type, null if there is none.
        /// </summary>
        public static DataModelObjectType GetDataModelObjectType(SchemaObjectType type)
        {
            // Linear scan over the catalogue. Undefined matches the first entry whose objects
            // belong to no schema.
            foreach (DataModelObjectType objectType in s_objectTypes.Values)
            {
                if (objectType.SchemaObjectType == type)
                {
                    return objectType;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the catalogue entry of a DDEX object type, null if the catalogue has none.
        /// </summary>
        public static DataModelObjectType GetDataModelObjectType(OracleDDEXObjectTypes type)
        {
            DataModelObjectType objectType;
            // TryGetValue keeps an unknown type from throwing KeyNotFoundException. Callers get
            // null instead.
            return s_objectTypes.TryGetValue(type, out objectType) ? objectType : null;
        }

        /// <summary>
        /// Returns the data view of a DDEX object type, null if the catalogue has none.
        /// </summary>
        public static DataModelDataView GetDataModelDataView(OracleDDEXObjectTypes type)
        {
            DataModelObjectType objectType = GetDataModelObjectType(type);
            // Null from the type lookup passes through, so callers of the view and table lookups
            // see null for unknown types.
            return objectType == null ? null : objectType.DataModelDataView;
        }

        /// <summary>
        /// Returns the data table of a DDEX object type, null if the catalogue has none.
        /// </summary>
        public static DataModelDataTable GetDataModelDataTable(OracleDDEXObjectTypes type)
        {
            DataModelDataView dataView = GetDataModelDataView(type);
            return dataView == null ? null : dataView.DataModelDataTable;
        }
    }

    /// <summary>
    /// A DDEX object type of the data model: its schema object type, its data view and the object types
    /// whose rows depend on its rows.
    /// </summary>
    public class DataModelObjectType
    {
        /// <summary>
        /// The DDEX object type.
        /// </summary>
        public OracleDDEXObjectTypes DDEXType { get; set; }

        /// <summary>
        /// The schema object type of the objects; Undefined for objects that belong to no schema.
        /// </summary>
        public SchemaObjectType SchemaObjectType { get; set; } = SchemaObjectType.Undefined;

        /// <summary>
        /// The view over the data table that holds the objects.
        /// </summary>
        public DataModelDataView DataModelDataView { get; set; }

        /// <summary>
        /// The object types whose rows are removed with the rows of this type.
        /// </summary>
        public List<DataModelObjectType> Dependents { get; set; } = new List<DataModelObjectType>();
    }

    /// <summary>
    /// The filter and sort orders of the view over a data table.
    /// </summary>
    public class DataModelDataView
    {
        /// <summary>
        /// The data table the view shows.
        /// </summary>
        public DataModelDataTable DataModelDataTable { get; set; }

        /// <summary>
        /// The row filter of the view.
        /// </summary>
        public string FilterString { get; set; } = string.Empty;

        /// <summary>
        /// The sort order of the view: the key columns, in the order of the restrictions.
        /// </summary>
        public string SortString { get; set; } = string.Empty;

        /// <summary>
        /// The key columns for searches when they differ from SortString; empty otherwise.
        /// </summary>
        public string AltSortString { get; set; } = string.Empty;
    }

    /// <summary>
    /// A data table of the data model: its columns and the SQL that fills it, per database version.
    /// </summary>
    public class DataModelDataTable
    {
        /// <summary>
        /// The name of the table in the object cache.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The SQL over the ALL_ views, per database version.
        /// </summary>
        public Dictionary<DatabaseVersion, DataModelSQL> SQLs { get; set; } = new Dictionary<DatabaseVersion, DataModelSQL>();

        /// <summary>
        /// The SQL over the DBA_ views (null where there is none), per database version.
        /// </summary>
        public Dictionary<DatabaseVersion, DataModelSQL> DBASQLs { get; set; } = new Dictionary<DatabaseVersion, DataModelSQL>();

        /// <summary>
        /// The columns of the table, by the name of the column the SQL returns.
        /// </summary>
        public Dictionary<string, DataModelDataColumn> DataColumns { get; set; } = new Dictionary<string, DataModelDataColumn>();
    }

    /// <summary>
    /// A column of a data table.
    /// </summary>
    public class DataModelDataColumn
    {
        /// <summary>
        /// The name of the column in the data table.
        /// </summary>
        public string DDEXName { get; set; }

        /// <summary>
        /// The .NET type of the column.
        /// </summary>
        public System.Type DotNetType { get; set; }
    }

    /// <summary>
    /// A SQL text of the data model. The text holds the markers of DataModelConnection for its WHERE clause;
    /// WhereClauses holds the conditions for each combination of restrictions, keyed by the concatenated
    /// names of the restriction parameters (the *Key constants), which are bound by position.
    /// </summary>
    public class DataModelSQL
    {
        /// <summary>Name of the owner restriction parameter.</summary>
        public const string OwnerSchemaSubKey = "OWNER";

        /// <summary>Name of the parent object restriction parameter.</summary>
        public const string ParentObjectNameSubKey = "PARENT";

        /// <summary>Name of the definer object restriction parameter.</summary>
        public const string DefinerObjectSubKey = "DEFINER";

        /// <summary>Name of the definer object id restriction parameter.</summary>
        public const string DefinerObjectIdSubKey = "DEFINERID";

        /// <summary>Name of the child owner restriction parameter.</summary>
        public const string ChildOwnerSubKey = "CHILDOWNER";

        /// <summary>Name of the object name restriction parameter.</summary>
        public const string ObjectNameSubKey = "NAME";

        /// <summary>Name of the object id restriction parameter.</summary>
        public const string ObjectIdSubKey = "ID";

        /// <summary>Name of the constraint type restriction parameter.</summary>
        public const string ConstraintTypeSubKey = "CONSTRAINTTYPE";

        /// <summary>Restricted by owner.</summary>
        public const string SchemaKey = OwnerSchemaSubKey;

        /// <summary>Restricted by owner and parent object.</summary>
        public const string SchemaParentKey = OwnerSchemaSubKey + ParentObjectNameSubKey;

        /// <summary>Restricted by owner and object name.</summary>
        public const string SchemaNameKey = OwnerSchemaSubKey + ObjectNameSubKey;

        /// <summary>Restricted by owner, parent object, object name and object id.</summary>
        public const string SchemaParentNameIdKey = OwnerSchemaSubKey + ParentObjectNameSubKey + ObjectNameSubKey + ObjectIdSubKey;

        /// <summary>
        /// The SQL text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The DBA_ view the text reads; empty for SQL over the ALL_ views.
        /// </summary>
        public string DBAView { get; set; } = string.Empty;

        /// <summary>
        /// The owner column the schema filter compares; null for SELTAB.OWNER.
        /// </summary>
        public string OwnerColumn { get; set; }

        /// <summary>
        /// Whether the text lists objects that belong to no schema.
        /// </summary>
        public bool SchemaIndependent { get; set; }

        /// <summary>
        /// The WHERE conditions by restriction key.
        /// </summary>
        public Dictionary<string, string> WhereClauses { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Settings of the data model layer.
    /// </summary>
    public static class ModelDefinitions
    {
        /// <summary>
        /// Whether the data model runs on the main thread (its debug traces are written only then).
        /// </summary>
        public static bool RunningAsMainThread { get; set; }
    }
}
