/*
 * Loads database catalog metadata into in-memory DataTables, one per object type, and keeps
 * DataViews over them so repeated lookups can be served without querying the server again. When
 * the wrapped connection is open, Open works out the owner schema and the server version, and
 * Initialize then builds the caches and the per-schema fetch bookkeeping. GetObjects turns a
 * restriction array into arguments for GetCollection. GetCollection picks version-specific SQL,
 * builds bind parameters and a key string, and decides from the cached rows and the schema
 * bookkeeping whether to query at all. When it queries, it fills the shared table through the
 * adapter, using SQL whose WHERE marker is rewritten by one of the CompleteSQLWithWhere overloads.
 * The caches, the included-schema list and the DBA-view privilege map are instance state that
 * every fetch reads and updates, so Open and Initialize have to run before any fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Oracle.Management.Omo;

namespace Oracle.Tools.Shared.DataModel {
    public class DataModelConnection {
        /// <summary>
        /// Placeholder that HasDBAViewPrivs replaces in QueryDBAViewPrivs. Unlike WhereClsMarker it
        /// carries no surrounding double quotes, so the two markers cannot be swapped for one
        /// another.
        /// </summary>
        internal const string WhereClauseMarker = @"<WHERECLAUSE>";

        /// <summary>
        /// Read by SetOwnerSchema when the owner schema is not queried from the server: User maps
        /// to UserID, SysDBA to SYS and SysOPER to PUBLIC.
        /// </summary>
        internal DBAPrivilegeType m_Role; // 0=User, 1=DBA, 2= SYSOPER
        private ConnectionAdapterBase m_ConAdptr;
        private DbConnection m_Connection;
        /// <summary>
        /// Set to true by Open after its first successful setup. It makes Open run only once, and
        /// it locks the UserID setter, because the schemas derived from the user name are fixed at
        /// that point.
        /// </summary>
        private bool m_ConnectedOnce;

        public bool PreserveCase {
            get { return m_preserveCase; }
        }
        /// <summary>
        /// The setter throws once Open has run, because m_schema and m_ownerSchema were derived
        /// from the old value. Null becomes an empty string. Any other value goes through
        /// DBFormattedString, so "scott" is stored as "SCOTT" unless PreserveCase is set, and
        /// "\"Scott\"" is stored as "Scott".
        /// </summary>
        public string UserID {
            get { 
                return m_userId;
            }
            set { 
                if (m_ConnectedOnce) {
                    throw new InvalidOperationException();
                }
                if (value == null) {
                    m_userId = string.Empty;
                    return;
                }
                m_userId = DBFormattedString(value, PreserveCase);
            }
        }
        private string m_userId = string.Empty;

        private string m_passWord = string.Empty;

        internal string m_tnsAlias = string.Empty;
        /// <summary>
        /// A non-empty proxy user name makes SetOwnerSchema ask the server for the session user
        /// instead of deriving the schema from m_Role.
        /// </summary>
        internal string m_proxyUsername = string.Empty;
        private string m_proxyPasswd = string.Empty;
        /// <summary>
        /// Filled by SetDatabaseVersionEnum. GetCollection uses it to index the version-specific
        /// SQL and to gate the hidden-column filtering, which compares enum order against Ora12g.
        /// </summary>
        private DatabaseVersion m_dbVersion;

        /// <summary>
        /// Passed to DBFormattedString by the UserID setter. When true, an unquoted user name keeps
        /// its case instead of being uppercased.
        /// </summary>
        private bool m_preserveCase;

        private bool m_bUseOptLevelForDbg;

        /// <summary>
        /// Holds one DataTable per data-model table name, created lazily by GetDataTable.
        /// Initialize replaces it, which discards every row fetched so far for model-defined types.
        /// </summary>
        private DataSet m_objectCache;

        /// <summary>
        /// Maps each object type to the single DataView that GetDataView hands out for it. A view
        /// can be replaced when a different row filter is requested.
        /// </summary>
        private Hashtable m_dataViewCache;

        /// <summary>
        /// Creates the adapter and hands this object to it. If the connection is not yet open,
        /// nothing is queried and the caches stay null. GetDataView and GetDataTable dereference
        /// those caches, so Open and then Initialize have to run before any fetch.
        /// </summary>
        public DataModelConnection(DbConnection odpConn, DbProvider dbProvider) {
            m_ConAdptr = new ConnectionAdapterBase(odpConn, dbProvider);
            m_Connection = odpConn;

            m_ConAdptr.SetConnectionInfo(this);

            if (false == (m_Connection.State == ConnectionState.Open)) {
                m_ConnectedOnce = false;
            } else {
                // Open must come before Initialize, because Initialize seeds the included-schema
                // list with m_ownerSchema, and SetOwnerSchema sets that value inside Open.
                Open();
                Initialize();
            }
        }

        /// <summary>
        /// Compares the server version string for exact equality, so this session statement runs
        /// only on a server that reports exactly that string. Every other version gets no
        /// statement.
        /// </summary>
        void AlterSessionIn11G() {
            if ("11.1.0.6.0" == m_Connection.ServerVersion) {
                string querySet = "ALTER SESSION Set \"_fix_control\"=\"5923644:OFF\"";
                m_ConAdptr.ExecuteNonQueryAdapter(querySet, CommandType.Text, false, false, 1, -1, null);
            }
        }

        /// <summary>
        /// Splits the server version on dots. The first, second and fourth parts must be integers.
        /// A missing part or a parse failure is caught and rethrown as OmoException -1452, so a
        /// version string with fewer than four parts fails. The major version is then matched as a
        /// string, and the integer forms are used only for the comparisons below.
        /// </summary>
        void SetDatabaseVersionEnum() {
            string version = string.Empty;
            string verMinorVer = string.Empty;
            string verMajorVer = string.Empty;
            version = m_Connection.ServerVersion;
            int majorVer;
            int minorVer;
            int patch;
            try {
                string[] verArray = version.Split('.');
                verMajorVer = verArray[0];
                verMinorVer = verArray[1];
                majorVer = int.Parse(verMajorVer);
                minorVer = int.Parse(verMinorVer);
                patch = int.Parse(verArray[3]);
            } catch {
                throw new OmoException(-1452, null);
            }
            // The cases match the text of the first part. A major version that does not match a
            // case literally, such as "13", falls to default, where the parsed integer decides.
            switch (verMajorVer) {
                case "12":
                    m_dbVersion = DatabaseVersion.Ora12g;
                    // For 12.x the flag is set when the minor version is 1 or more, so
                    // "12.1.0.2.0" gives true and "12.0.x.y" gives false.
                    m_bUseOptLevelForDbg = minorVer >= 1;
                    break;
                case "11":
                    m_dbVersion = DatabaseVersion.Ora11g;
                    // For 11.x the flag is true from 11.2 on, or on 11.1 when the fourth part is
                    // at least 7. For example, "11.1.0.7.0" gives true, while "11.1.0.6.0" gives
                    // false because 6 < 7.
                    m_bUseOptLevelForDbg = ((minorVer >= 2)
                                            || ((minorVer == 1)
                                                && (patch >= 7)));
                    break;
                case "10":
                    // Minor version "0" or "1" counts as the first release. Any other minor text,
                    // such as "2", is treated as R2. The 9.x case below uses the same rule.
                    if ((verMinorVer == "0") || (verMinorVer == "1")) {
                        m_dbVersion = DatabaseVersion.Ora10g;
                    } else {
                        m_dbVersion = DatabaseVersion.Ora10gR2;
                    }
                    break;
                case "9":
                    if ((verMinorVer == "0") || (verMinorVer == "1")) {
                        m_dbVersion = DatabaseVersion.Ora9iR1;
                    }
                    else {
                        m_dbVersion = DatabaseVersion.Ora9iR2;
                    }
                    break;
                case "8":
                    m_dbVersion = DatabaseVersion.Ora8i;
                    break;
                default:
                    // A major version below 8 is grouped with Ora8i. Anything above the listed
                    // cases, such as 18, is treated as the newest known enum value, with the flag
                    // turned on.
                    if (majorVer < 8) {
                        m_dbVersion = DatabaseVersion.Ora8i;
                    } else {
                        m_dbVersion = DatabaseVersion.Ora12g;
                        m_bUseOptLevelForDbg = true;
                    }
                    break;
            }
        }
        public DatabaseVersion DBVersion {
            get { return m_dbVersion; }
        }

        /// <summary>
        /// Replaces both caches and the schema bookkeeping, so it also acts as a full reset of
        /// model-defined data. m_DataTables is not touched and keeps its tables. The new
        /// included-schema list holds just the owner schema. Because m_hashSchemas starts empty,
        /// UpdateIncludeSchemas has nothing to drop and only creates that schema's fetch-state
        /// entries.
        /// </summary>
        public void Initialize() {
            m_objectCache = new DataSet();
            m_dataViewCache = new Hashtable();

            m_includeSchemaList = new ArrayList(10);
            m_hashSchemas = new Dictionary<string, Hashtable>(5);

            m_includeSchemaList.Add(m_ownerSchema);
            UpdateIncludeSchemas();
        }

        /// <summary>
        /// Runs its body once, and only while the connection is open. Later calls, or calls on a
        /// closed connection, do nothing. SetOwnerSchema must run before m_schema is chosen,
        /// because a "/" login takes the schema that was just queried from the server.
        /// </summary>
        public void Open() {

            if (m_Connection.State == ConnectionState.Open && !m_ConnectedOnce) {
                SetOwnerSchema(m_Role);
                SetDatabaseVersionEnum();

                AlterSessionIn11G();
                
                // A "/" login carries no schema name, so the queried owner schema is used in its
                // place. Every other login uses the formatted user ID.
                if (UserID == "/") {
                    m_schema = m_ownerSchema;
                } else {
                    m_schema = m_userId;
                }

                m_ConnectedOnce = true;
            }
        }
        /// <summary>
        /// Reports whether the session can see a given SYS-owned view, which GetCollection uses to
        /// choose the DBA variant of its SQL. On the first call the map is built: every view from
        /// DataModel.GetDBAViews starts as false, one ALL_VIEWS query runs, and each name it
        /// returns is set to true. Later calls read the map. A name that is not in the map throws
        /// OmoException. The connection must be open even when the answer is already cached.
        /// </summary>
        internal bool HasDBAViewPrivs(string viewName) {
            if (m_Connection.State != ConnectionState.Open) {
                throw new InvalidOperationException();
            }
            if (HasDBAViewPrivsMap == null) {

                HasDBAViewPrivsMap = new Hashtable();

                string[] views = DataModel.GetDBAViews();
                foreach (string view in views) {
                    HasDBAViewPrivsMap[view] = false;
                }
                bool firstRow = true;
                // Builds a condition of the form (OWNER = 'SYS') AND (VIEW_NAME = 'A' OR VIEW_NAME
                // = 'B'), with one equality per map key. The order follows Hashtable enumeration,
                // which does not matter inside an OR.
                StringBuilder views1 = new StringBuilder();
                views1.Append("(");
                views1.Append(DataModelConnection.OWNER);
                views1.Append(" ");
                views1.Append("=");
                views1.Append(" ");
                views1.Append("'");
                views1.Append("SYS");
                views1.Append("'");
                views1.Append(")");
                views1.Append(" ");
                views1.Append("AND");
                views1.Append(" ");
                views1.Append("(");
                foreach (DictionaryEntry view in HasDBAViewPrivsMap) {
                    if (firstRow) {
                        firstRow = false;
                    } else {
                        views1.Append(" ");
                        views1.Append("OR");
                        views1.Append(" ");
                    }
                    views1.Append("VIEW_NAME");
                    views1.Append(" ");
                    views1.Append("=");
                    views1.Append(" ");
                    views1.Append("'");
                    views1.Append((string)(view.Key));
                    views1.Append("'");
                }
                views1.Append(")");

                DbDataReader rdr = null;
                try {
                    string query = GetQueryDBAViewPrivs().Replace(WhereClauseMarker, views1.ToString());
                    rdr= m_ConAdptr.ExecuteQueryAdapter(query, CommandType.Text, false, false, 1, -1, null);
                    while (rdr.Read()) {
                        string view1 = (string)rdr["VIEW_NAME"];
                        HasDBAViewPrivsMap[view1] = true;
                    }
                } finally {
                    if (rdr != null) {
                        rdr.Dispose();
                    }
                }
            }
            if (!HasDBAViewPrivsMap.ContainsKey(viewName)) {
                throw new OmoException(-1452, null);
            }
            return (bool)HasDBAViewPrivsMap[viewName];
        }
        /// <summary>
        /// Takes one of two paths. For a "/" login or a proxy user, the adapter runs SELECT USER
        /// FROM DUAL and the USER column of the row becomes the owner schema; a DBNull value throws
        /// OmoException. Otherwise the schema comes from the role. A role value other than the
        /// three handled ones leaves the schema as an empty string.
        /// </summary>
        private void SetOwnerSchema(DBAPrivilegeType UserType) {
            string schema = string.Empty;
            if (m_ConAdptr != null && (UserID == "/" || !String.IsNullOrEmpty(m_proxyUsername))) {
                using (DbDataReader rdr = m_ConAdptr.ExecuteQueryAdapter(QueryToGetLoggedInUserName, CommandType.Text, false, false, 1, -1, null)) {
                    if (rdr != null) {
                        int i = 0;
                        while (rdr.Read()) {
                            if (i > 1) {
                                //this should never happen
                                throw new OmoException(-1452, null);
                            }
                            object oSchema = rdr["USER"];
                            if (oSchema is DBNull) {
                                throw new OmoException(-1452, null);
                            } else {
                                // Because of the as-cast, a non-null value that is not a string
                                // produces a null schema rather than an exception.
                                schema = oSchema as string;
                                i++;
                            }
                        }
                    }
                }
            } else {
                // The literal 0 converts implicitly to the enum, so this is the User role.
                if (0 == UserType) {
                    schema = UserID;
                } else {
                    if (UserType == DBAPrivilegeType.SysDBA) {
                        schema = "SYS";
                    } else if (UserType == DBAPrivilegeType.SysOPER) {
                        schema = "PUBLIC";
                    }
                }
            }
            m_ownerSchema = schema;
        }

        protected internal string m_schema;
        /// <summary>
        /// Set by SetOwnerSchema. Initialize places it first in the included-schema list, and Open
        /// uses it as m_schema for "/" logins.
        /// </summary>
        protected internal string m_ownerSchema;

        /// <summary>
        /// m_includeSchemaList is the list of schemas to load. m_hashSchemas holds, for each of
        /// those schemas, a table from SchemaObjectType to DataFetchedInfo. UpdateIncludeSchemas
        /// keeps its keys equal to the list.
        /// </summary>
        private ArrayList m_includeSchemaList;
        private Dictionary<string, Hashtable> m_hashSchemas;

        /// <summary>
        /// When m_bFetchPublicSynonyms is true, schema-wide synonym fetches add PUBLIC to the
        /// schemas queried. m_bPublicSynonymsFetched then stops PUBLIC from being added again
        /// unless a refresh is requested.
        /// </summary>
        private bool m_bPublicSynonymsFetched = false;
        private bool m_bFetchPublicSynonyms = false;

        /// <summary>
        /// The setter rejects a null or empty list, takes the caller's list itself as the live
        /// list, and reconciles the bookkeeping. The getter returns that same live list, so a
        /// caller that edits it in place must call UpdateIncludeSchemas for the cached rows and
        /// fetch state to follow.
        /// </summary>
        public ArrayList IncludedSchemas {
            get {
                return m_includeSchemaList;
            }
            set {
                if ((value == null) || (0 == value.Count)) {
                    throw new ArgumentException();
                }

                m_includeSchemaList = value;
                UpdateIncludeSchemas();
            }
        }

        /// <summary>
        /// Reconciles m_hashSchemas with the include list in two passes. Dropped schemas are
        /// collected first and then removed, because removing keys while enumerating Keys would
        /// throw. For each dropped schema, its rows are then cleared from the view of every schema
        /// object type that has a data-model type. Newly listed schemas get a fresh DataFetchedInfo
        /// for every SchemaObjectType value, including Undefined.
        /// </summary>
        public void UpdateIncludeSchemas() {
            //Any extra schemas to drop?
            ArrayList removeSchemaList = new ArrayList();
            foreach (string s in m_hashSchemas.Keys) {
                if (!m_includeSchemaList.Contains(s)) {
                    removeSchemaList.Add(s);
                }
            }

            //remove additional schemas
            if (removeSchemaList.Count > 0) {
                foreach (string s in removeSchemaList) {
                    m_hashSchemas.Remove(s);
                }

                // Row clearing is skipped for Undefined and for enum values that have no
                // data-model type, because those have no view to search by owner.
                foreach (SchemaObjectType eType in Enum.GetValues(typeof(SchemaObjectType))) {
                    if (SchemaObjectType.Undefined != eType) {
                        DataModelObjectType dataModelObjType = DataModel.GetDataModelObjectType(eType);
                        if (null == dataModelObjType) {
                            continue;
                        }

                        DataView dv = GetDataView(dataModelObjType.DDEXType);
                        foreach (string removeOwner in removeSchemaList) {
                            // The owner name is the single search value, so the view's leading
                            // sort column has to hold the owner for the matching rows to be
                            // cleared.
                            object[] keyValue = { removeOwner };
                            QueryResult.Create(dv, keyValue).Clear();
                        }
                    }
                }
            }

            foreach (string s in m_includeSchemaList) {
                if (!m_hashSchemas.ContainsKey(s)) {
                    Array aryEnum = Enum.GetValues(typeof(SchemaObjectType));
                    Hashtable objTypes = new Hashtable(aryEnum.GetLength(0));
                    foreach (SchemaObjectType eType in aryEnum) {
                        objTypes.Add(eType, new DataFetchedInfo());
                    }

                    m_hashSchemas.Add(s, new Hashtable(objTypes));
                }
            }
        }
        /// <summary>
        /// Chooses which schemas a fetch should cover. An explicit includeSchemas array wins and is
        /// copied. A refresh takes a clone of the whole include list. Otherwise, each schema is
        /// included only if its DataFetchedInfo for objType is not yet fetched for dataToFetch. For
        /// example, with HR and SCOTT listed and HR tables already fetched, a table fetch returns
        /// just SCOTT. Every path returns a new list, so a caller that adds PUBLIC to it does not
        /// alter IncludedSchemas.
        /// </summary>
        private ArrayList GetSchemasToFetch(SchemaObjectType objType, DataToFetch dataToFetch, bool bRefresh, string[] includeSchemas) {
            if ((includeSchemas != null) && (includeSchemas.Length > 0)) {
                ArrayList ret2 = new ArrayList();
                ret2.AddRange(includeSchemas);
                return ret2;
            }

            ArrayList ret = null;
            if (bRefresh) {
                ret = IncludedSchemas.Clone() as ArrayList;
            } else {
                ret = new ArrayList(m_hashSchemas.Count);
                foreach (string s in m_hashSchemas.Keys) {
                    if (!((DataFetchedInfo)(m_hashSchemas[s][objType])).IsFetched(dataToFetch)) {
                        ret.Add(s);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Public entry point. The sort argument is not passed on, so ordering comes from the
        /// data-model view. The inner call leaves collCount at -1, so the count returned is the row
        /// count of the whole cached table for the type, across every owner loaded so far, not only
        /// the rows matching the restrictions.
        /// </summary>
        public void GetObjects(OracleDDEXObjectTypes type, OracleDDEXRestriction[] restrictions, string sort,
                                bool refresh, out QueryResult queryResult, out int collCount) {
            collCount = -1; //If the count can't be determined, the row count of the table is returned.
            DataTable dtbl = GetDataTable(type);
            sort = null;
            GetObjects(type, restrictions, sort, refresh, ref dtbl, out queryResult, out collCount, true);
            if (-1 == collCount) {
                collCount = dtbl.Rows.Count;
            }
        }
        /// <summary>
        /// Maps each restriction onto a typed local variable. When the same restriction type
        /// appears twice, the later one wins. DefinerObjectId is parsed from its string form, so
        /// numbers and numeric strings both work. ObjectId must be a boxed uint, because unboxing a
        /// boxed int throws. Any exception while reading ends the loop silently: earlier
        /// restrictions keep their values and later ones are ignored.
        /// </summary>
        private void GetObjects(OracleDDEXObjectTypes type, OracleDDEXRestriction[] restrictions, string sort,
                                bool refresh, ref DataTable dtbl, out QueryResult queryResult, out int collCount, bool dummy) {
            string ownerSchema = null;
            string parentObjectName = null, definerObject = null, objectName = null, constraintType = null;
            uint definerObjectId = 0, objectId = 0;
            bool bHasDefinerObjectId = false, bHasObjectId = false;
            string[] includeSchemas = null, excludeSchemas = null;

            string categoryFilter = null;

            int collStartIndex = 0;
            int collEndIndex = -1;

            //Owner schema of the object, used for stored procedure columns.
            string objectSchema = null;

            queryResult = null;
            collCount = -1;
            if (null != restrictions) {
                try {
                    for (int ictr = 0; ictr < restrictions.Length; ictr++) {
                        switch (restrictions[ictr].m_vRestrictionType) {
                            case OracleDDEXRestrictionType.OraDDEXRestriction_OwnerName:
                                ownerSchema = restrictions[ictr].m_vRestriction as string;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_DefinerObjectName:
                                definerObject = restrictions[ictr].m_vRestriction as string;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_ObjectName:
                                objectName = restrictions[ictr].m_vRestriction as string;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_DefinerObjectId:
                                definerObjectId = uint.Parse(restrictions[ictr].m_vRestriction.ToString());
                                bHasDefinerObjectId = true;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_ObjectId:
                                objectId = (uint)restrictions[ictr].m_vRestriction;
                                bHasObjectId = true;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_IncludeSchemas:
                                includeSchemas = restrictions[ictr].m_vRestriction as string[];
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_ExcludeSchemas:
                                excludeSchemas = restrictions[ictr].m_vRestriction as string[];
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_ParentObjectName:
                                parentObjectName = restrictions[ictr].m_vRestriction as string;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_ConstraintType:
                                constraintType = restrictions[ictr].m_vRestriction as string;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_StartIndex:
                                collStartIndex = (int)restrictions[ictr].m_vRestriction;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_EndIndex:
                                collEndIndex = (int)restrictions[ictr].m_vRestriction;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_CategoryFilter:
                                categoryFilter = (string)restrictions[ictr].m_vRestriction;
                                break;
                            case OracleDDEXRestrictionType.OraDDEXRestriction_ObjectOwnerSchema:
                                objectSchema = (string)restrictions[ictr].m_vRestriction;
                                break;
                            default:
                                break;
                        }
                    }
                } catch {
                }

            }

            //if categoryFilter is specified, set startIndex to 0 & endIndex to be -1
            if ((categoryFilter != null) && categoryFilter.Length > 0) {
                collStartIndex = 0;
                collEndIndex = -1;
            }

            //Call internal GetCollection function
            try {
                // Starts with no preset schema list and no dependency fetch, so GetCollection
                // works out the schemas itself.
                queryResult = GetCollection(type, categoryFilter, ownerSchema, parentObjectName, definerObject,
                                            definerObjectId, objectName, objectId, constraintType,
                                            bHasDefinerObjectId, bHasObjectId, null, refresh, false,
                                            objectSchema, includeSchemas, excludeSchemas);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Serves one object type from the cache, and queries the server only when the cache cannot
        /// answer. First it picks the SQL, using the DBA variant for this server version when the
        /// session can see its view and the ordinary SQL otherwise. Next it binds the given filters
        /// and builds a QueryResult over the cached view. Then, depending on the filter combination
        /// and the fetch state, it either returns that result as is or fills the table and filters
        /// out hidden-column objects. Fetching packages also fetches their methods.
        /// </summary>
        internal QueryResult GetCollection(OracleDDEXObjectTypes ddexType,
                                    string categoryFilter,
                                    string ownerSchema, string parentObjectName, string definerObject,
                                    uint definerObjectId, string objectName, uint objectId, string constraintType,
                                    bool bHasDefinerObjectId, bool bHasObjectId,
                                    ArrayList arrSchemasToFetch, bool bRefresh,
                                    bool bFetchDependencies,
                                    string objectSchema, string[] includeSchemas, string[] excludeSchemas) {
            // Types without a data-model description return null without touching the caches.
            DataModelObjectType dataModelObjType = DataModel.GetDataModelObjectType(ddexType);
            if (dataModelObjType == null) {
                return null;
            }
            DataModelDataView dataModelDV = dataModelObjType.DataModelDataView;
            DataModelDataTable dataModelDT = dataModelDV.DataModelDataTable;
            SchemaObjectType objectSchemaType = dataModelObjType.SchemaObjectType;
            // If the DBA SQL is missing for this version, or its view is not visible to the
            // session, the ordinary SQL is used. That may also be null, in which case only cached
            // rows are returned.
            DataModelSQL dataModelSQL = dataModelDT.DBASQLs[DBVersion];
            if ((dataModelSQL == null) || (!HasDBAViewPrivs(dataModelSQL.DBAView))) {
                dataModelSQL = dataModelDT.SQLs[DBVersion];
            }

            QueryResult queryResult = null;
            ArrayList paramList = new ArrayList();
            AdapterParameter param = null;
            string keyCode = string.Empty;

            DataView dataView;

            string sqlWithWhere = null;
            
            // Parameters are always added in this fixed order: owner, parent, definer, definer id,
            // child owner, object name, object id, constraint type. keyCode concatenates their
            // names in the same order, so each combination of supplied filters yields one key.
            // That key is matched against the DataModelSQL key constants and used to pick the
            // WHERE clause.
            if (ownerSchema != null) {
                param = new AdapterParameter(DataModelSQL.OwnerSchemaSubKey, DbType.String, ownerSchema, ParameterDirection.Input);
                paramList.Add(param);
            }
            if (parentObjectName != null) {
                param = new AdapterParameter(DataModelSQL.ParentObjectNameSubKey, DbType.String, parentObjectName, ParameterDirection.Input);
                paramList.Add(param);
            }
            if (definerObject != null) {
                param = new AdapterParameter(DataModelSQL.DefinerObjectSubKey, DbType.String, definerObject, ParameterDirection.Input);
                paramList.Add(param);
            }
            if (bHasDefinerObjectId) {
                param = new AdapterParameter(DataModelSQL.DefinerObjectIdSubKey, m_ConAdptr.GetProviderDbType("NUMBER"), definerObjectId, ParameterDirection.Input);
                param.UseProviderSpecificType = true;
                paramList.Add(param);
            }          
            if (objectSchema != null) {
                param = new AdapterParameter(DataModelSQL.ChildOwnerSubKey, DbType.String, objectSchema, ParameterDirection.Input);
                paramList.Add(param);
            }
            if (objectName != null) {
                param = new AdapterParameter(DataModelSQL.ObjectNameSubKey, DbType.String, objectName, ParameterDirection.Input);
                paramList.Add(param);
            }
            if (bHasObjectId) {
                param = new AdapterParameter(DataModelSQL.ObjectIdSubKey, m_ConAdptr.GetProviderDbType("NUMBER"), objectId, ParameterDirection.Input);
                paramList.Add(param);
            }
            // The constraint name is mapped to a code for the bound SQL parameter: PrimaryKey to
            // P, Unique to U, ForeignKey to R and Check to C, while Ref stays Ref. Any other name
            // returns null before any query runs.
            if (constraintType != null) {
                string ct = null;
                switch (constraintType) {
                    case "PrimaryKey":
                        ct = "P";
                        break;
                    case "Ref":
                        ct = "Ref";
                        break;
                    case "Unique":
                        ct = "U";
                        break;
                    case "ForeignKey":
                        ct = "R";
                        break;
                    case "Check":
                        ct = "C";
                        break;
                    default:
                        return null;
                }
                param = new AdapterParameter(DataModelSQL.ConstraintTypeSubKey, DbType.String, ct, ParameterDirection.Input);
                paramList.Add(param);
            }

            for (int ictr = 0; ictr < paramList.Count; ictr++) {
                keyCode += ((AdapterParameter)paramList[ictr]).Name;
            }

            //Get the Search Values to pass to DataModelDataView.CreateQueryResult
            dataView = GetDataView(ddexType, categoryFilter);

            object[] search = new object[paramList.Count];
            for (int ictr = 0; ictr < paramList.Count; ictr++) {
                param = (AdapterParameter)paramList[ictr];
                // The cache search uses the caller's constraint name, such as "ForeignKey", while
                // the SQL parameter carries the mapped code, such as "R".
                if (param.Name.Equals(DataModelSQL.ConstraintTypeSubKey)) {
                    search[ictr] = constraintType;
                } else {
                    search[ictr] = param.Value;
                }
            }

            //Support for alternate sorting criteria
            string[] sortTokens = null;
            // The alternate sort string must list at least as many comma-separated columns as
            // there are search values, or indexing throws. For example, "OWNER, TABLE_NAME" with
            // one search value gives the sort tokens {"OWNER"}.
            string sSortString = dataModelDV.AltSortString.Trim();
            if (sSortString.Length > 0) {
                string[] sortStringTokens = sSortString.Split(',');
                sortTokens = new string[search.Length];

                for (int ictr = 0; ictr < search.Length; ictr++) {
                    sortTokens[ictr] = sortStringTokens[ictr].Trim();
                }
            }

            queryResult = QueryResult.Create(dataView, search, sortTokens);
            // A refresh first removes the matching rows and, recursively, the rows of dependent
            // types, so the refetch replaces them rather than adding to them.
            if (bRefresh) {
                RemoveDataRows(dataModelObjType, queryResult);
            }

            if (dataModelSQL != null) {
                bool bPublicSynonymsAdd = false;

                // With filters present, the key decides whether the cache is enough. After that,
                // the SQL's WHERE clause comes from the key-specific clause, not from a schema
                // list.
                if (paramList.Count > 0) {
                    if (OracleDDEXObjectTypes.OraDDEX_PackageMethod == ddexType) {
                        // For package methods, a schema-only key is valid only when the package
                        // fetch supplies the schema list. A caller that asks for it directly gets
                        // OmoException.
                        if (keyCode.Equals(DataModelSQL.SchemaKey)) {
                            if (null == arrSchemasToFetch) {
                                throw new OmoException(-1452, null);
                            }
                        } else if (keyCode.Equals(DataModelSQL.SchemaParentKey)) {
                            if (true == queryResult.HasRows()) {
                                //Since this means that we've already got everything
                                //we need, then just return the dataview
                                return queryResult;
                            }
                        } else if (keyCode.Equals(DataModelSQL.SchemaParentNameIdKey)) {
                            if (false == bRefresh) {
                                return queryResult;
                            }
                        }
                    } else {
                        //query those info only once
                        if (SchemaObjectType.Undefined == objectSchemaType) {
                            if (false == bRefresh && queryResult.HasRows()) {
                                return queryResult;
                            }
                        } else {
                            // A whole-owner request queries only when the owner still needs
                            // fetching. For example, with HR unfetched and owner HR, the list
                            // becomes just HR. With HR already fetched, the cached rows are
                            // returned.
                            if (keyCode.Equals(DataModelSQL.SchemaKey)) {
                                arrSchemasToFetch = GetSchemasToFetch(objectSchemaType, DataToFetch.Objects, bRefresh, includeSchemas);

                                //only fetch when the argument schema still has to be fetched
                                if ((null == arrSchemasToFetch) || (0 == arrSchemasToFetch.Count) || (!arrSchemasToFetch.Contains(ownerSchema))) {
                                    return queryResult;
                                }
                                arrSchemasToFetch = new ArrayList();
                                arrSchemasToFetch.Add(ownerSchema);
                            } else if (keyCode.Equals(DataModelSQL.SchemaNameKey)) {
                                if (false == bRefresh && queryResult.HasRows()) {
                                    return queryResult;
                                }
                            }
                        }
                    }
                    sqlWithWhere = CompleteSQLWithWhere(dataModelSQL, keyCode);

                } else {
                    // Without filters, package methods are not fetched on their own. If no schema
                    // list was handed down, the packages are fetched, and that fetch loads their
                    // methods, after which this result is returned. With a list from the package
                    // fetch, the methods are queried for those schemas.
                    if (OracleDDEXObjectTypes.OraDDEX_PackageMethod == ddexType) {
                        if (null == arrSchemasToFetch) {
                            DataView pkgView = GetDataView(OracleDDEXObjectTypes.OraDDEX_Package);
                            GetCollection(OracleDDEXObjectTypes.OraDDEX_Package, pkgView.RowFilter, null, null, null, 0, null, 0, null,
                                            false, false, null, bRefresh, bFetchDependencies, null,
                                            includeSchemas, excludeSchemas
                                        );

                            return queryResult;
                        } else {
                            sqlWithWhere = CompleteSQLWithWhere(dataModelSQL, arrSchemasToFetch, paramList);
                        }
                    } else {
                        //Undefined SchemaObjectType == Db, Conn, etc...
                        if (SchemaObjectType.Undefined == objectSchemaType) {
                            if (dataModelSQL.SchemaIndependent) {
                                if (!bRefresh && queryResult.HasRows()) {
                                    return queryResult;
                                }
                                sqlWithWhere = CompleteSQLWithWhere(dataModelSQL);
                            } else {
                                throw new OmoException(-1452, null);
                            }
                        } else {
                            arrSchemasToFetch = GetSchemasToFetch(objectSchemaType, DataToFetch.Objects, bRefresh, includeSchemas);

                            //not already done
                            if (SchemaObjectType.Synonym == objectSchemaType && m_bFetchPublicSynonyms) {
                                if (bRefresh || !m_bPublicSynonymsFetched) {
                                    //Add the public synonyms
                                    arrSchemasToFetch.Add("PUBLIC");
                                    bPublicSynonymsAdd = true;
                                }
                            }

                            if ((null == arrSchemasToFetch) || (0 == arrSchemasToFetch.Count)) {
                                //Nothing to look for
                                return queryResult;
                            }

                            // On a refresh these rows were already removed together with their
                            // dependents. Otherwise each owner's cached rows are cleared here, so
                            // that after the fill that owner's rows come only from this query. The
                            // search runs by owner, using SchemaKey as the sort column name.
                            if (!bRefresh) {
                                //if it's not refresh, delete all the schema objects of our collection
                                foreach (string s in arrSchemasToFetch) {
                                    object[] keys = new object[] { s };
                                    string[] sortertokens = new string[] { DataModelSQL.SchemaKey };
                                    QueryResult collection2Delete = QueryResult.Create(dataView, keys, sortertokens);
                                    collection2Delete.Clear();
                                }
                            }
                            sqlWithWhere = CompleteSQLWithWhere(dataModelSQL, arrSchemasToFetch, paramList);
                        }
                    }
                }

                // This is the same table the view sits over, so the filled rows show up in
                // queryResult's view.
                DataTable tbl1 = GetDataTable(ddexType);

                // At this point paramList holds the filter parameters plus any schema parameters
                // that CompleteSQLWithWhere appended.
                m_ConAdptr.FillDataTable(sqlWithWhere, tbl1, CommandType.Text, false, false, -1, paramList);

                //Invisible Tables and Views
                if (DatabaseVersion.Ora12g <= DBVersion) {
                    if ((SchemaObjectType.RelationalTable == objectSchemaType) || (SchemaObjectType.RelationalView == objectSchemaType)) {
                        List<Tuple<string, string>> invisibleList = null; 
                        if (null == objectName) {
                            invisibleList = GetInvisibleTablesAndViewsForSchemas(arrSchemasToFetch); 
                        } else {
                            object[] keys = { ownerSchema, objectName };
                            if (dataView.Find(keys) >= 0) {
                                invisibleList = GetInvisibleTableAndView(ownerSchema, objectName);
                            }
                        }

                        // delete invisible tables/views 
                        if ((null != invisibleList) && (0 < invisibleList.Count)) {
                            foreach (Tuple<string, string> entry in invisibleList) {
                                // FindRows matches the keys against the view's sort columns, so
                                // the keys (owner, name) have to follow the view's sort order.
                                DataRowView[] rowsToDelete =(DataRowView[]) dataView.FindRows(new object[]{ entry.Item1, entry.Item2 });
                                foreach(DataRowView rowToDelete in rowsToDelete){
                                    rowToDelete.Delete();
                                }
                            }
                            dataView.EndInit();
                            // AcceptChanges turns the deleted rows into permanent removals from
                            // the table, so they no longer appear in a view that also shows
                            // Deleted rows.
                            tbl1.AcceptChanges();
                        }
                    }
                }

                if (SchemaObjectType.Synonym == objectSchemaType) {
                    if (null == objectName) {
                        // PUBLIC was added only for this query. It is taken out of the list again,
                        // and the flag stops it being refetched until the next refresh.
                        if (bPublicSynonymsAdd) {
                            //Remove the public synonyms
                            arrSchemasToFetch.Remove("PUBLIC");
                            m_bPublicSynonymsFetched = true;
                        }
                    } else {
                        object[] keys = { ownerSchema, objectName };
                        dataView.Find(keys);
                    }
                }

                if (OracleDDEXObjectTypes.OraDDEX_PackageMethod == ddexType) {
                    if (null != objectName) {
                        //Specific object name was defined and we already fetched it above
                        dataView.Find(search);
                    }
                }

                // After a package fetch, the package's methods are fetched for the same owner,
                // name and schema list. The object name becomes the method's parent name, so the
                // methods stay in step with their packages.
                if (OracleDDEXObjectTypes.OraDDEX_Package == ddexType) {
                    //Packages require us to go fetch the methods as well
                    GetCollection(OracleDDEXObjectTypes.OraDDEX_PackageMethod, null, ownerSchema, objectName, null, 0, null, 0, null, 
                                    false, false, arrSchemasToFetch, bRefresh, bFetchDependencies, null,
                                    includeSchemas, excludeSchemas);
                }

                return queryResult;
            } 
            return queryResult;
        }
        /// <summary>
        /// Builds a WHERE clause with one bound equality per schema on the SQL's owner column, or
        /// on SELTAB.OWNER when none is set, and appends an AdapterParameter made from each schema
        /// string to paramList. For example, HR and SCOTT give "WHERE (SELTAB.OWNER = :1 OR
        /// SELTAB.OWNER = :2)". The quoted WHERE marker in the SQL is replaced by this clause and
        /// the AND marker by a padded AND.
        /// </summary>
        internal string CompleteSQLWithWhere(DataModelSQL dataModelSQL, ArrayList includeSchemanames, ArrayList paramList) {
            if (null == dataModelSQL) {
                throw new ArgumentException();
            }

            if ((null == includeSchemanames) || (0 == includeSchemanames.Count)) {
                throw new ArgumentException();
            }

            string ownerColumnName = dataModelSQL.OwnerColumn;
            if (null == ownerColumnName) {
                ownerColumnName = DataModelConnection.TABLEALIAS + "." + DataModelConnection.OWNER;
            }

            StringBuilder where2use = new StringBuilder();
            where2use.Append(DataModelConnection.WHERE);
            int loopcount = 0;
            foreach (object o in includeSchemanames) {
                AdapterParameter param = new AdapterParameter((string)o, DbType.String);
                paramList.Add(param);

                if (0 < loopcount) {
                    where2use.Append(DataModelConnection.OR);
                } else {
                    where2use.Append("(");
                }

                where2use.Append(ownerColumnName);
                where2use.Append(" ").Append("=").Append(" ");
                // Placeholders are numbered from 1 in list order, no matter how many parameters
                // paramList already held.
                where2use.Append(":").Append(loopcount + 1);

                loopcount++;
            }
            where2use.Append(")").Append("\r\n");

            return dataModelSQL.Text.Replace(DataModelConnection.WhereClsMarker, where2use.ToString()).Replace(DataModelConnection.AndClsMarker, DataModelConnection.AND);
        }

        /// <summary>
        /// Looks up the WHERE text for the filter key built in GetCollection and wraps it in WHERE
        /// (...). A key without a clause throws ArgumentException. The bind parameters were already
        /// added by the caller.
        /// </summary>
        internal string CompleteSQLWithWhere(DataModelSQL dataModelSQL, string whereClauseKey) {
            if (null == dataModelSQL) {
                throw new ArgumentException();
            }

            string whereClause = dataModelSQL.WhereClauses[whereClauseKey];
            if (null == whereClause) {
                throw new ArgumentException();
            }
            StringBuilder where2use = new StringBuilder();
            where2use.Append(DataModelConnection.WHERE);
            where2use.Append("(");
            where2use.Append(whereClause);
            where2use.Append(")").Append("\r\n");

            return dataModelSQL.Text.Replace(DataModelConnection.WhereClsMarker, where2use.ToString()).Replace(DataModelConnection.AndClsMarker, DataModelConnection.AND);
        }
        /// <summary>
        /// Used when nothing filters the query. If the SQL has an AND marker, more conditions
        /// follow the WHERE marker, so the WHERE marker becomes a bare WHERE and the AND marker is
        /// dropped. For example, the schema query for hidden-column tables would become "...
        /// COLUMNS WHERE SELTAB.OWNER = COLUMNS.OWNER ...". Otherwise the marker is simply removed.
        /// </summary>
        internal string CompleteSQLWithWhere(DataModelSQL dataModelSQL) {
            if (null == dataModelSQL) {
                throw new ArgumentException();
            }

            string sqlWithWhere2 = dataModelSQL.Text;
            if (sqlWithWhere2.Contains(DataModelConnection.AndClsMarker)) {
                //there was no include schemas
                sqlWithWhere2 = sqlWithWhere2.Replace(DataModelConnection.WhereClsMarker, DataModelConnection.WHERE);
                sqlWithWhere2 = sqlWithWhere2.Replace(DataModelConnection.AndClsMarker, string.Empty);
            } else {
                sqlWithWhere2 = sqlWithWhere2.Replace(DataModelConnection.WhereClsMarker, string.Empty);
            }

            return sqlWithWhere2;
        }

        /// <summary>
        /// The markers include their surrounding double quotes, matching SQL text such as
        /// "\"&lt;WHERECLAUSE&gt;\"". The keyword constants are padded so that the generated
        /// conditions line up.
        /// </summary>
        protected const string WhereClsMarker = @"""<WHERECLAUSE>""";
        protected const string AndClsMarker = @"""<AND>""";
        protected const string WHERE = "\r\nWHERE" + "   ";
        protected const string AND = "\r\nAND" + "     ";
        protected const string OR = "\r\nOR" + "      ";
        protected const string TABLEALIAS = "SELTAB";
        protected const string OWNER = "OWNER";

        /// <summary>
        /// Clears rows depth first. Each dependent type's view is searched with the parent result's
        /// SortKeys, its own dependents are cleared recursively, and the parent's rows are cleared
        /// last.
        /// </summary>
        internal void RemoveDataRows(DataModelObjectType parent, QueryResult queryResult) {
            foreach (DataModelObjectType dependent in parent.Dependents) {
                //We pass the same queryResult
                //qs, since the sorting isn't changing
                QueryResult dependenceQueryResult = QueryResult.Create(GetDataView(dependent.DDEXType), queryResult.SortKeys);
                RemoveDataRows(dependent, dependenceQueryResult);
            }
            queryResult.Clear();
        }
        /// <summary>
        /// Removes a row's dependents, and optionally the row itself. The search values are read
        /// from the row using the parent view's sort columns, so the sort tokens must be plain
        /// column names. For example, a Sort of "OWNER, TABLE_NAME" gives {row["OWNER"],
        /// row["TABLE_NAME"]}. A null row does nothing.
        /// </summary>
        internal void RemoveDataRows(DataModelObjectType parent, DataRow dataRow, bool removeParent) {
            if (null == dataRow) {
                return;
            }

            // First create a query that defines the children for this DataRowView.
            string[] sortTokens = GetDataView(parent.DDEXType).Sort.Split(',');
            object[] search = new object[sortTokens.Length];
            string[] altSortTokens = new string[sortTokens.Length];
            for (int j = 0; j < sortTokens.Length; j++) {
                string sortString = sortTokens[j].Trim();
                search[j] = dataRow[sortString];
                altSortTokens[j] = sortString;
            }

            foreach (DataModelObjectType dependent in parent.Dependents) {
                //Now get a query result that contains only the required children.
                QueryResult queryResult = QueryResult.Create(GetDataView(dependent.DDEXType), search);

                //Delete 'em.
                RemoveDataRows(dependent, queryResult);
            }

            if (removeParent) {
                //And finally delete the row... this will propogate.
                try {
                    // AcceptChanges after Delete removes the row from the table at once instead of
                    // leaving it in the Deleted state, which the cached views still show.
                    dataRow.Delete();
                    dataRow.AcceptChanges();
                } catch {
                    throw;
                }
            }
        }

        //Supports a category filter
        internal DataView GetDataView(OracleDDEXObjectTypes ddexType, string rowFilter) {
            DataModelDataView dataModelDV = DataModel.GetDataModelDataView(ddexType);
            if (!String.IsNullOrEmpty(rowFilter)) {
                rowFilter = rowFilter.Trim();
            } else {
                rowFilter = string.Empty;
            }
            string tempRowFilter = dataModelDV.FilterString;
            if (tempRowFilter.Length > 0) {
                if (rowFilter.Length == 0) {
                    rowFilter = tempRowFilter;
                } else {
                    rowFilter = string.Format("({0}) AND ({1})", rowFilter, tempRowFilter);
                }
            }

            string sort = dataModelDV.SortString;
            DataView dv = m_dataViewCache[ddexType] as DataView;
            if (dv == null) {
                // The row-state set includes Deleted, so rows deleted but not yet accepted still
                // appear in the view.
                dv = new DataView(GetDataTable(ddexType), rowFilter, sort,
                                    DataViewRowState.Added
                                   | DataViewRowState.Deleted
                                   | DataViewRowState.ModifiedCurrent
                                   | DataViewRowState.Unchanged
                                   );
                m_dataViewCache[ddexType] = dv;
            }
            if (rowFilter != dv.RowFilter) {
                DataView newdv = new DataView(dv.Table, rowFilter, sort,
                                    DataViewRowState.Added
                                    | DataViewRowState.Deleted
                                    | DataViewRowState.ModifiedCurrent
                                    | DataViewRowState.Unchanged);
                m_dataViewCache[ddexType] = newdv;
                dv.Dispose();
                dv = newdv;
            }
            return dv;
        }
        /// <summary>
        /// Returns the cached view with whatever filter the last filtered call gave it. The model
        /// filter alone is applied only when no view exists yet.
        /// </summary>
        internal DataView GetDataView(OracleDDEXObjectTypes ddexType) {
            DataModelDataView dataModelDV = DataModel.GetDataModelDataView(ddexType);
            string rowFilter = dataModelDV.FilterString;
            string sort = dataModelDV.SortString;
            DataView dv = m_dataViewCache[ddexType] as DataView;
            if (dv == null) {
                dv = new DataView(GetDataTable(ddexType), rowFilter, sort,
                                    DataViewRowState.Added
                                   | DataViewRowState.Deleted
                                   | DataViewRowState.ModifiedCurrent
                                   | DataViewRowState.Unchanged
                                   );
                m_dataViewCache[ddexType] = dv;
            }
            return dv;
        }

        /// <summary>
        /// Adds an auto-increment UInt32 column that starts at 1 and steps by 1, numbering rows in
        /// insertion order.
        /// </summary>
        private void AddRowNumColumn(DataTable dt){
            DataColumn dc = new DataColumn("RowNum", typeof(System.UInt32));
            dc.AutoIncrement = true;
            dc.AutoIncrementSeed = 1;
            dc.AutoIncrementStep = 1;
            dt.Columns.Add(dc);
        }

        /// <summary>
        /// Model-defined types share one table per model table name inside the DataSet, which holds
        /// the model's columns plus an object column and RowNum. Other types get a hand-built
        /// table, kept in m_DataTables by type. AWRSnapshot and unlisted types get RowNum alone.
        /// CaseSensitive makes filters, sorts and finds distinguish identifiers such as "Emp" and
        /// "EMP".
        /// </summary>
        internal DataTable GetDataTable(OracleDDEXObjectTypes ddexType) {
            DataModelDataTable dataModelDT = DataModel.GetDataModelDataTable(ddexType);
            if (null != dataModelDT) {
                DataTable dt = m_objectCache.Tables[dataModelDT.Name];
                if (null == dt) {
                    dt = new DataTable();
                    dt.Locale = CultureInfo.CurrentCulture;
                    dt.CaseSensitive = true;
                    dt.TableName = dataModelDT.Name;
                    foreach (DataModelDataColumn dataModelDC in dataModelDT.DataColumns.Values) {
                        dt.Columns.Add(dataModelDC.DDEXName, dataModelDC.DotNetType);
                    }
                    dt.Columns.Add(DataColumnMapping.OMO_OBJECT, typeof(object));
                    AddRowNumColumn(dt);        
                    m_objectCache.Tables.Add(dt);
                }
                return dt;

            } else {
                //need to create new data table
                DataTable dt = null;
                // Tables built here are kept by type in m_DataTables, which Initialize leaves
                // alone, so they outlive a reset of the model caches.
                if ((null == m_DataTables) || (null == (dt = m_DataTables[ddexType] as DataTable))) {
                    dt = new DataTable();
                    dt.Locale = CultureInfo.CurrentCulture;
                    switch (ddexType) {
                        case OracleDDEXObjectTypes.OraDDEX_Connection:
                            dt.Columns.Add("USER", typeof(string));
                            dt.Columns.Add("DATA_SOURCE", typeof(string));
                            dt.Columns.Add("ROLE", typeof(string));
                            dt.Columns.Add("IS_JAVA_SUPPORTED", typeof(bool));
                            dt.Columns.Add("IS_XMLTYPE_SUPPORTED", typeof(bool));
                            dt.Columns.Add("OWNERSCHEMANAME", typeof(string));
                            break;
                        case OracleDDEXObjectTypes.OraDDEX_StoredProcedureColumn:
                        case OracleDDEXObjectTypes.OraDDEX_PackageStoredProcedureColumn:
                            dt.Columns.Add(DataModelConnection.OWNER, typeof(string));
                            dt.Columns.Add("OBJECT_NAME", typeof(string));
                            if (ddexType == OracleDDEXObjectTypes.OraDDEX_PackageStoredProcedureColumn) {
                                dt.Columns.Add("PACKAGE_NAME", typeof(string));
                                dt.Columns.Add("OVERLOAD", typeof(uint));
                                dt.Columns.Add("QUALIFIED_NAME", typeof(string));
                            }
                            dt.Columns.Add("COLUMN_NAME", typeof(string));
                            dt.Columns.Add("POSITION", typeof(int));
                            dt.Columns.Add("USER_DATA_TYPE", typeof(string));
                            dt.Columns.Add("NATIVE_DATA_TYPE", typeof(string));
                            dt.Columns.Add("PROVIDER_DATA_TYPE", typeof(int));
                            dt.Columns.Add("PROVIDER_DB_TYPE", typeof(int));
                            dt.Columns.Add("FRAMEWORK_DATA_TYPE", typeof(string));
                            dt.Columns.Add("LENGTH", typeof(int));
                            dt.Columns.Add("PRECISION", typeof(int));
                            dt.Columns.Add("SCALE", typeof(int));
                            dt.Columns.Add("NULLABLE", typeof(bool));
                            break;
                        case OracleDDEXObjectTypes.OraDDEX_Database:
                            dt.Columns.Add("DATA_SOURCE", typeof(string));
                            dt.Columns.Add("VERSION", typeof(string));
                            break;
                        case OracleDDEXObjectTypes.OraDDEX_SQLTuningAdvisorTask:
                            dt.Columns.Add(DataModelConnection.OWNER, typeof(string));
                            dt.Columns.Add("NAME", typeof(string));
                            dt.Columns.Add("TASK_ID", typeof(decimal));
                            dt.Columns.Add("CREATED", typeof(DateTime));
                            dt.Columns.Add("LAST_MODIFIED", typeof(DateTime));
                            dt.Columns.Add("STATUS", typeof(string));
                            dt.Columns.Add("READ_ONLY", typeof(bool));
                            break;
                        case OracleDDEXObjectTypes.OraDDEX_AdvisorTaskExecution:
                            dt.Columns.Add(DataModelConnection.OWNER, typeof(string));
                            dt.Columns.Add("NAME", typeof(string));
                            dt.Columns.Add("TASK_NAME", typeof(string));
                            dt.Columns.Add("TASK_ID", typeof(decimal));
                            dt.Columns.Add("EXECUTION_ID", typeof(decimal));
                            dt.Columns.Add("LAST_MODIFIED", typeof(DateTime));
                            dt.Columns.Add("STATUS", typeof(string));
                            break;
                        case OracleDDEXObjectTypes.OraDDEX_AWRSnapshot:
                            break;
                    }
                    AddRowNumColumn(dt);        
                    dt.CaseSensitive = true;
                    if (null == m_DataTables) {
                        m_DataTables = new Hashtable();
                    }
                    m_DataTables.Add(ddexType, dt);
                }
                return dt;
            }
        }
        /// <summary>
        /// Returns owner and name of the tables and views with hidden columns in the given schemas.
        /// </summary>
        public List<Tuple<string, string>> GetInvisibleTablesAndViewsForSchemas(ArrayList arrSchemasToFetch) {
            var retVal = new List<Tuple<string, string>>();
            if (arrSchemasToFetch != null && arrSchemasToFetch.Count > 0) {
                DbDataReader dr = null;
                try {
                    ArrayList paramListNew = new ArrayList();
                    string sSQL = GetInvisibleTablesAndViewsSchemasSQL(arrSchemasToFetch, paramListNew);
                    dr = m_ConAdptr.ExecuteQueryAdapter(sSQL, CommandType.Text, false, false, (int)CommandBehavior.Default, -1, paramListNew);
                    while (dr.Read()) {
                        string ownerScheme = dr.GetString(0);
                        string tableName = dr.GetString(1);
                        retVal.Add(new Tuple<string, string>(ownerScheme, tableName));
                    }
                } finally {
                    if (dr != null) {
                        dr.Close();
                        dr.Dispose();
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Binds NAME and SCHEMA to the named placeholders in the single-object SQL. Because the
        /// query selects DISTINCT owner and table name while fixing both, the result holds at most
        /// one pair.
        /// </summary>
        public List<Tuple<string, string>> GetInvisibleTableAndView(String schemaname, String tabviewname) {
            var retVal = new List<Tuple<string, string>>();

            DbDataReader dr=null;
            ArrayList paramListNew = null;
            AdapterParameter paramTabviewName = null;
            AdapterParameter paramSchemaName = null;
            try {
                paramListNew = new ArrayList(2);
                paramTabviewName = new AdapterParameter("NAME", DbType.String, tabviewname, ParameterDirection.Input);
                paramSchemaName = new AdapterParameter("SCHEMA", DbType.String, schemaname, ParameterDirection.Input);
                paramListNew.Add(paramTabviewName);
                paramListNew.Add(paramSchemaName);
                string sSQL = GetInvisibleTablesAndViewSQL();
                dr = m_ConAdptr.ExecuteQueryAdapter(sSQL, CommandType.Text, false, false, (int)CommandBehavior.Default, -1, paramListNew);
                while (dr.Read()) {
                    string ownerScheme = dr.GetString(0);
                    string tableName = dr.GetString(1);
                    retVal.Add(new Tuple<string, string>(ownerScheme, tableName));
                }
            } finally {
                if (dr != null) {
                    dr.Close();
                    dr.Dispose();
                }
            }
            return retVal;
        }
        /// <summary>
        /// Wraps the name in double quotes without escaping inner quotes. For example, Emp becomes
        /// "Emp", which DBFormattedString would turn back into Emp with its case kept.
        /// </summary>
        internal static string AddQuotes(string objName) {
            return "\"" + objName + "\"";
        }
        /// <summary>
        /// Same clause building as the DataModelSQL overload, but on the fixed column SELTAB.OWNER
        /// and for raw SQL text. paramList must not be null, since parameters are appended to it.
        /// </summary>
        internal virtual string CompleteSQLWithWhere(string pSQLtoConvert, ArrayList includeSchemanames, ArrayList paramList) {
            if ((null == includeSchemanames) || (0 == includeSchemanames.Count)) {
                throw new ArgumentException();
            }
            StringBuilder where2use = new StringBuilder();
            where2use.Append(DataModelConnection.WHERE);
            int loopcount = 0;
            foreach (object o in includeSchemanames) {
                AdapterParameter param = new AdapterParameter((string)o, DbType.String);
                paramList.Add(param);

                if (0 < loopcount) {
                    where2use.Append(DataModelConnection.OR);
                } else {
                    where2use.Append("(");
                }

                where2use.Append(DataModelConnection.TABLEALIAS).Append(".").Append(DataModelConnection.OWNER);
                where2use.Append(" ").Append("=").Append(" ");
                where2use.Append(":").Append(loopcount + 1);

                loopcount++;
            }
            where2use.Append(")").Append("\r\n");

            return pSQLtoConvert.Replace(DataModelConnection.WhereClsMarker, where2use.ToString()).Replace(DataModelConnection.AndClsMarker, DataModelConnection.AND);
        }
        /// <summary>
        /// Virtual, so a subclass can supply different SQL text.
        /// GetInvisibleTablesAndViewsSchemasSQL reads it through this property.
        /// </summary>
        protected virtual string INVISIBLETABLEANDVIEWSCHEMASSQLPROP {
            get {
                return INVISIBLETABLEANDVIEWSCHEMASSQL;
            }
        }
        /// <summary>
        /// Joins ALL_TAB_COLS with ALL_TAB_COLUMNS on owner, table and column name, and keeps
        /// tables with a column marked HIDDEN_COLUMN = 'YES'. The schema WHERE goes right after
        /// FROM, and the AND marker turns the join conditions into its continuation.
        /// </summary>
        protected const string INVISIBLETABLEANDVIEWSCHEMASSQL = 
            "SELECT DISTINCT SELTAB.OWNER, \r\n" +
            "SELTAB.TABLE_NAME  \r\n" +
            "FROM ALL_TAB_COLS SELTAB, ALL_TAB_COLUMNS COLUMNS \"<WHERECLAUSE>\"\"<AND>\"\r\n" +
            "SELTAB.OWNER = COLUMNS.OWNER \r\n" +
            "AND SELTAB.TABLE_NAME = COLUMNS.TABLE_NAME \r\n" +
            "AND SELTAB.COLUMN_NAME = COLUMNS.COLUMN_NAME \r\n" +
            "AND HIDDEN_COLUMN ='YES' ";
        internal string GetInvisibleTablesAndViewsSchemasSQL(ArrayList includeSchemas, ArrayList paramList) {
            return CompleteSQLWithWhere(INVISIBLETABLEANDVIEWSCHEMASSQLPROP, includeSchemas, paramList);
        }
        protected virtual string INVISIBLETABLEANDVIEWSQLPROP {
            get {
                return INVISIBLETABLEANDVIEWSQL;
            }
        }
        internal string GetInvisibleTablesAndViewSQL() {
            return INVISIBLETABLEANDVIEWSQLPROP;
        }

        /// <summary>
        /// Single-object form of the hidden-column query, using the named binds :NAME and :SCHEMA
        /// instead of a schema list.
        /// </summary>
        protected const string INVISIBLETABLEANDVIEWSQL =
            "SELECT DISTINCT SELTAB.OWNER, \r\n" +
            "SELTAB.TABLE_NAME  \r\n" +
            "FROM ALL_TAB_COLS SELTAB, ALL_TAB_COLUMNS COLUMNS\r\n" +
            "WHERE SELTAB.TABLE_NAME = :NAME\r\n" +
            "AND SELTAB.OWNER= :SCHEMA\r\n" +
            "AND SELTAB.OWNER = COLUMNS.OWNER \r\n" +
            "AND SELTAB.TABLE_NAME = COLUMNS.TABLE_NAME \r\n" +
            "AND SELTAB.COLUMN_NAME = COLUMNS.COLUMN_NAME \r\n" +
            "AND HIDDEN_COLUMN ='YES' ";

        /// <summary>
        /// Its bare marker is replaced by the view-name condition built in HasDBAViewPrivs.
        /// </summary>
        private static string QueryDBAViewPrivs = "\r\nSELECT  VIEW_NAME\r\nFROM    ALL_VIEWS\r\nWHERE   " + WhereClauseMarker;
        internal static string GetQueryDBAViewPrivs() { return DataModelConnection.QueryDBAViewPrivs; }

        /// <summary>
        /// A name of length two or more wrapped in double quotes loses the quotes and keeps its
        /// case, so "\"MyTab\"" becomes MyTab. Any other name is uppercased with the current
        /// culture unless preserveCase is set, so mytab becomes MYTAB. A lone quote character is
        /// uppercased unchanged. A null name throws.
        /// </summary>
        internal static string DBFormattedString(string name, bool preserveCase) {
            string s = null;
            int len = name.Length;
            if (len >= 2 && name[0] == '"' && name[len - 1] == '"') {
                s = name.Substring(1, len - 2);
            } else {
                s = preserveCase ? name : name.ToUpper();
            }
            return s;
        }

        /// <summary>
        /// Created on first use by GetDataTable. It holds the hand-built tables for types that have
        /// no data-model table.
        /// </summary>
        private Hashtable m_DataTables;

        /// <summary>
        /// Null until the first HasDBAViewPrivs call. After that it maps each DBA view name to
        /// whether the session can see it.
        /// </summary>
        private Hashtable HasDBAViewPrivsMap;

        private const string m_qualifiedNameSeparator = "#";

        /// <summary>
        /// Returns the session's user as column USER, which SetOwnerSchema reads for "/" and proxy
        /// logins.
        /// </summary>
        internal static string QueryToGetLoggedInUserName = "\r\nSELECT USER\r\nFROM DUAL";
    }
}
