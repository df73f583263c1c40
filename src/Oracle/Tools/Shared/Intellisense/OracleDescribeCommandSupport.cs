using Oracle.Management.Omo;
using Oracle.Tools.Shared.Connection.Contracts;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using ZalraNia.Infrastructure;

namespace Oracle.Tools.Shared.Intellisense
{
    /// <summary>
    /// Base class to support different oracle objects
    /// </summary>
    internal abstract class OracleMetaData
    {
        #region Constructor
        public OracleMetaData()
        {
            // Every instance uses the shared DescribeSQLs.Instance rather than its own copy.
            DescribeSQL = DescribeSQLs.Instance;
        }
        #endregion

        #region Virtual methods
        public virtual async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            // The default implementation returns an empty list. Derived classes that do not
            // override this yield no completion items.
            return await Task.FromResult<List<CompletionItem>>(new List<CompletionItem>());
        }


        /// <summary>
        /// This method will fetch the required method details like arguments of the given procedure
        /// </summary>
        /// <param name="objectList">Parameter which holds the list of methods of a package whose method arguments has to be retrieved</param>
        /// <param name="provider">Instance of DbProvider</param>
        /// <param name="connection">Instance of DbConnection</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns></returns>
        public virtual async Task<List<CompletionItem>> FetchObjectsAsync(FetchMultipleObjectsRequestParameter objectList, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            // The default implementation returns an empty list. Only derived classes that override
            // this return method details.
            return await Task.FromResult<List<CompletionItem>>(new List<CompletionItem>());
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// Returns false for a null list. Comparison is ordinal and case-sensitive, so names
        /// differing only in case count as different items.
        /// </summary>
        protected bool ItemExistinList(List<CompletionItem> items, string name)
        {
            bool itemFound = false;
            if (items != null)
            {
                foreach (CompletionItem item in items)
                {
                    if (string.Equals(item.Name, name))
                    {
                        itemFound = true;
                        break;
                    }
                }
            }
            return itemFound;
        }

        /// <summary>
        /// Executes Given sql query and returns DbDataReader
        /// </summary>
        /// <param name="sql">SQL Query</param>
        /// <param name="provider">Instance of DbProvider</param>
        /// <param name="connection">Instance of DbConnection</param>
        /// <param name="parameters">SQL parameters</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns>DbDataReader having data</returns>
        protected virtual async Task<DbDataReader> ExecuteQuery(string sql, DbProvider provider, DbConnection connection, List<AdapterParameter> parameters, CancellationToken token)
        {
            // A new adapter is created for each query. The returned reader is not disposed here,
            // so the caller owns it. Only the first element of the result tuple is kept.
            Tools.Shared.Connection.Contracts.ConnectionAdapter connAdapter = new Tools.Shared.Connection.Contracts.ConnectionAdapter(provider);
            DbDataReader reader = null;
            (reader, _) = (await connAdapter.ExecuteQueryAdapterExtAsync(sql, CommandType.Text, false, false, 0, -1, parameters, connection, token));
            return reader;

        }

        /// <summary>
        /// Returns parameter list for describe queries
        /// </summary>
        /// <param name="name">If table name is supplied once again it is passed as single parameter</param>
        /// <param name="owner">Holds Schema name</param>
        /// <returns></returns>
        protected virtual List<AdapterParameter> GetParameters(string name, string owner)
        {
            // The list order is name and then owner. Queries executed with this list depend on
            // that order.
            return new List<AdapterParameter>() { new AdapterParameter(name, DbType.String), new AdapterParameter(owner, DbType.String) };
        }

        /// <summary>
        /// Returns parameters for view-sub-program arguuments like method arguments and procedure_function_arguments
        /// </summary>
        /// <param name="name">Indicates Table and View Name</param>
        /// <param name="methodName">Indicate Methd Name</param>
        /// <param name="owner">Holds Schema Name</param>
        /// <returns></returns>
        protected virtual List<AdapterParameter> GetParameters(string name, string methodName, string owner)
        {
            // The order is name, methodName, owner. SQL run with this list must expect the values
            // in that sequence.
            return new List<AdapterParameter>() { new AdapterParameter(name, DbType.String), new AdapterParameter(methodName, DbType.String), new AdapterParameter(owner, DbType.String) };
        }

        /// <summary>
        /// This method will return subobjects of synonym or public synonym
        /// </summary>
        /// <param name="name">synonym name on which intellisense is invoked</param>
        /// <param name="childObjectName">childName of synonym in case of 3 part dot notation like sy.pk.method</param>
        /// <param name="owner">holds schema name. In case of Public synonym it is PUBLIC</param>
        /// <param name="provider">Instance of DbProvider</param>
        /// <param name="connection">Instance of DbConnection</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns></returns>
        protected async Task<List<CompletionItem>> GetSynonymSubObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<AdapterParameter> parameters = new List<AdapterParameter>();
            // The same list, name first and then owner, is passed to both the type query and the
            // Table_Columns query. Both SQL texts must accept these two values in that order.
            parameters = GetParameters(name, owner);
            String sqlToExecute = DescribeSQL.GetSQL("ObjType", dbVersion);
            Logger.Log("Fetching synonym type....");
            DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
            Logger.Log("Fetched synonym type.");
            String objType = String.Empty;
            List<CompletionItem> objects = new List<CompletionItem>();
            while ((await reader.ReadAsync(token)))
            {
                // The direct cast throws InvalidCastException if OBJECT_TYPE is DBNull. Object
                // types other than the listed ones add nothing.
                objType = (String)reader["OBJECT_TYPE"];
                switch (objType)
                {
                    case "TABLE":
                    case "VIEW":
                        sqlToExecute = DescribeSQL.GetSQL("Table_Columns", dbVersion);
                        Logger.Log("Fetching table/view info....");
                        // The outer while loop now runs on this new reader. The inner loop drains
                        // it, so the outer loop's next ReadAsync returns false and no further
                        // OBJECT_TYPE rows are read after a TABLE or VIEW row.
                        reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                        Logger.Log("Fetched table/view info.");
                        if (reader != null)
                        {
                            while ((await reader.ReadAsync(token)))
                            {
                                // QuoteNeeded is computed per column name. ParentName is the
                                // unquoted name as received.
                                objects.Add(new CompletionItem { Name = (String)reader[COLUMN_NAME], QuoteNeeded = UtilsBase.IdentifierNeedsQuotes((String)reader[COLUMN_NAME]), ObjectType = SchemaObjectType.Column, Owner = owner, ParentName = name });
                            }
                        }
                        break;
                    case "PROCEDURE":
                    case "FUNCTION":
                        OracleProcedureMethodMetaData procPack = new OracleProcedureMethodMetaData();
                        Logger.Log("Fetching procedure/function info....");
                        // This replaces the list instead of appending to it. If the type query
                        // returns several rows, only the last PROCEDURE, FUNCTION or PACKAGE row
                        // decides the result.
                        objects = await procPack.FetchObjectsAsync(name, childObjectName, owner, provider, connection, dbVersion, token);
                        Logger.Log("Fetched procedure/function info.");
                        break;
                    case "PACKAGE":
                        OraclePackageMetaData procPackage = new OraclePackageMetaData();
                        Logger.Log("Fetching package info....");
                        objects = await procPackage.FetchObjectsAsync(name, childObjectName, owner, provider, connection, dbVersion, token);
                        Logger.Log("Fetched package info.");
                        break;
                    default:
                        break;
                }

            }
            return objects;
        }


        #endregion

        #region Meta data fields
        /// <summary>
        /// WHERECLAUSE which will be replaced with the relevant clause while framing query
        /// </summary>
        internal const string WHERECLAUSE = "<WHERECLAUSE>";

        #region binding variables for describe query
        /// <summary>
        /// bind name for binding a variable in no blind query
        /// </summary>
        internal const string BIND_NAME = " = :NAME";

        /// <summary>
        /// bind name for binding a variable in no bind query
        /// </summary>
        internal const string OBJECT_BIND_NAME = " = :OBJECT_NAME";

        /// <summary>
        /// where clause
        /// </summary>
        internal const string WHERE = "WHERE ";

        /// <summary>
        /// describe column which contains Object Name
        /// </summary>
        internal const string OBJECT_NAME = "OBJECT_NAME";

        /// <summary>
        /// Column showing Subprogram ID
        /// </summary>
        internal const string SUBPROGRAM_ID = "SUBPROGRAM_ID";

        /// <summary>
        /// describe column which contains data type
        /// </summary>
        internal const string DATA_TYPE = "DATA_TYPE";

        /// <summary>
        /// type name provided in describe for structures
        /// </summary>
        internal const string TYPE_NAME = "TYPE_NAME";

        /// <summary>
        /// Type sub name provided in describe for structures which wont be null for complex types like records
        /// </summary>
        internal const string TYPE_SUBNAME = "TYPE_SUBNAME";

        /// <summary>
        /// type owner provided in describe
        /// </summary>
        internal const string TYPE_OWNER = "TYPE_OWNER";

        /// <summary>
        /// describe column which contains variable name
        /// </summary>
        internal const string ARGUMENT_NAME = "ARGUMENT_NAME";

        /// <summary>
        /// Indicates types of spParameter
        /// </summary>
        internal const string IN_OUT = "IN_OUT";

        /// <summary>
        /// Indicates spParameter as IN OUT
        /// </summary>
        internal const string IN_OUT1 = "IN OUT";

        /// <summary>
        /// Indicates spParameter as IN OUT
        /// </summary>
        internal const string IN_OUT2 = "IN/OUT";

        /// <summary>
        /// Indicates spParameter as IN 
        /// </summary>
        internal const string IN = "IN";

        /// <summary>
        /// Package Name
        /// </summary>
        internal const string PACKAGE_NAME = "PACKAGE_NAME";

        /// <summary>
        /// Column Name
        /// </summary>
        internal const string COLUMN_NAME = "COLUMN_NAME";

        /// <summary>
        /// Attribute Name
        /// </summary>
        internal const string ATTR_NAME = "ATTR_NAME";

        /// <summary>
        /// Column
        /// </summary>
        internal const string COLUMN = "COLUMN";

        /// <summary>
        /// PACKAGEMETHODTOOLTIP indicates Package Method Tooltip
        /// </summary>
        public const string PACKAGEMETHODTOOLTIP = "PACKAGE METHOD";

        /// <summary>
        /// Indicates Object Attribute Tool Tip
        /// </summary>
        public const string OBJECTATTRIBUTETOOLTIP = "OBJECT ATTRIBUTE";

        /// <summary>
        /// Indicates Object Method Tool Tip
        /// </summary>
        public const string OBJECTMETHODTOOLTIP = "OBJECT METHOD";

        /// <summary>
        /// Procedure Name
        /// </summary>
        public const string PROCEDURE_NAME = "PROCEDURE_NAME";

        /// <summary>
        /// Method Name
        /// </summary>
        public const string METHOD_NAME = "METHOD_NAME";

        /// <summary>
        /// RELATIONAL INDICATES Relational type of the Object
        /// </summary>
        public const string RELATIONAL = "RELATIONAL";

        /// <summary>
        /// OBJECT indicates type of the Object
        /// </summary>
        public const string OBJECT = "OBJECT";

        /// <summary>
        /// XML INDICATES type of the Object
        /// </summary>
        public const string XML = "XML";
        /// <summary>
        /// INDICATES kind
        /// </summary>
        public const string Kind = "Kind";

        /// <summary>
        /// Column which contains Data_Level - Used to identify recursive structures
        /// </summary>
        internal const string DATA_LEVEL = "DATA_LEVEL";

        /// <summary>
        /// Column which contains Position - Used to identify recursive structures
        /// </summary>
        internal const string POSITION = "POSITION";

        /// <summary>
        /// Used to identify if column has Asc column
        /// </summary>
        internal const string ASC = " ASC";

        /// <summary>
        /// Return Keyword
        /// </summary>
        internal const string RETURN = "RETURN";
        #endregion binding variables for describe query

        /// <summary>
        /// Contains sql queries loaded from the file
        /// </summary>
        public DescribeSQLs DescribeSQL;

        #endregion Meta data fields
    }

    /// <summary>
    /// Metadata related to Synonym
    /// </summary>
    class OracleSynonymMetaData : OracleMetaData
    {
        #region Constructor
        public OracleSynonymMetaData()
            : base()
        {
        }
        #endregion

        #region Overrides
        public override async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                List<AdapterParameter> parameters = GetParameters(name, owner);
                string tableOwner = String.Empty;
                string tableName = String.Empty;
                string sqlToExecute = DescribeSQL.GetSQL("SYNONYM", dbVersion);
                Logger.Log("Fetching synonym info....");
                DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                Logger.Log("Fetched synonym info.");
                // One iteration per synonym row. Only TABLE_OWNER and TABLE_NAME are read, and
                // each must be non-null for the casts to succeed.
                while ((await reader.ReadAsync(token)))
                {
                    // If there are several rows, the last row wins. If there are none, tableOwner
                    // and tableName keep their initial empty values and are still passed on below.
                    tableOwner = (String)reader["TABLE_OWNER"];
                    tableName = (String)reader["TABLE_NAME"];
                }

                // The synonym's target owner and name replace the caller's name and owner. As a
                // result, the completion items carry the target table's owner and name, not the
                // synonym's.
                objects = await GetSynonymSubObjectsAsync(tableName, childObjectName, tableOwner, provider, connection, dbVersion, token);
            }
            catch (Exception)
            {
                // An exception is swallowed only when cancellation was requested, and then the
                // empty list is returned. Otherwise it propagates. objects is assigned only after
                // GetSynonymSubObjectsAsync completes, so no partial result is returned here.
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }

        #endregion
    }

    /// <summary>
    /// Metadata related to Public Synonym
    /// </summary>
    class OraclePublicSynonymMetaData : OracleMetaData
    {
        #region Constructor
        public OraclePublicSynonymMetaData()
            : base()
        {
        }
        #endregion

        #region Overrides
        public override async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                // Public synonyms are resolved directly from the given name and owner, with no
                // separate lookup of the synonym's target.
                objects = await GetSynonymSubObjectsAsync(name, childObjectName, owner, provider, connection, dbVersion, token);
            }
            catch (Exception)
            {
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }

        #endregion
    }

    /// <summary>
    /// Metadata related to table
    /// </summary>
    class OracleTableMetaData : OracleMetaData
    {
        #region Constructor
        public OracleTableMetaData()
            : base()
        {
        }
        #endregion

        #region Overrides
        public override async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {

            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                string sqlToExecute = DescribeSQL.GetSQL("TableType", dbVersion);
                List<AdapterParameter> parameters = GetParameters(name, owner);
                Logger.Log("Fetching table type....");
                DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                Logger.Log("Fetched table type.");
                string tableKind = string.Empty;

                // A null reader leaves tableKind empty, which matches no case in the switch.
                if (reader != null)
                {
                    while ((await reader.ReadAsync(token)))
                    {
                        // 'as string' yields null for a DBNull value. A null kind matches no case
                        // in the switch below. If there are several rows, the last one wins.
                        tableKind = reader[Kind] as string;
                    }
                }
                switch (tableKind)
                {
                    case RELATIONAL:
                    case OBJECT:
                        Logger.Log("Fetching relational/object table info....");
                        // Relational and object kinds share one query. The XML kind uses the same
                        // Table_Columns query as the synonym path.
                        sqlToExecute = DescribeSQL.GetSQL("Relational_Object_Table_View", dbVersion);
                        break;
                    case XML:
                        Logger.Log("Fetching xml table info....");
                        sqlToExecute = DescribeSQL.GetSQL("Table_Columns", dbVersion);
                        break;
                    default:
                        break;
                }

                if (!string.IsNullOrEmpty(sqlToExecute))
                {
                    reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                    Logger.Log("Fetched table info.");
                    if (reader != null)
                    {
                        while ((await reader.ReadAsync(token)))
                        {
                            // Each row must supply a non-null COLUMN_NAME, since the direct cast
                            // throws on DBNull.
                            objects.Add(new CompletionItem { Name = (String)reader[COLUMN_NAME], QuoteNeeded = UtilsBase.IdentifierNeedsQuotes((String)reader[COLUMN_NAME]), ObjectType = SchemaObjectType.Column, Owner = owner, ParentName = name });
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On cancellation, the columns added before the exception are returned as a
                // partial list. Any other exception is rethrown.
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }

        #endregion
    }

    /// <summary>
    /// Metadata related to view
    /// </summary>
    class OracleViewMetaData : OracleMetaData
    {
        #region Constructor
        public OracleViewMetaData()
            : base()
        {
        }
        #endregion

        #region Overrides        
        public override async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                string sqlToExecute = DescribeSQL.GetSQL("VIEW_TYPE", dbVersion);
                List<AdapterParameter> parameters = GetParameters(name, owner);
                Logger.Log("Fetching view type....");
                DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                Logger.Log("Fetched view type.");
                string viewKind = string.Empty;

                // A null reader leaves viewKind empty, which matches no case in the switch.
                if (reader != null)
                {
                    while ((await reader.ReadAsync(token)))
                    {
                        viewKind = reader[Kind] as string;
                    }
                }

                switch (viewKind)
                {
                    case RELATIONAL:
                    case OBJECT:
                        Logger.Log("Fetching relational/object view info....");
                        // As with tables, relational and object views share one query, and XML
                        // views use Table_Columns.
                        sqlToExecute = DescribeSQL.GetSQL("Relational_Object_Table_View", dbVersion);
                        break;
                    case XML:
                        Logger.Log("Fetching xml view info....");
                        sqlToExecute = DescribeSQL.GetSQL("Table_Columns", dbVersion);
                        break;
                    default:
                        break;
                }

                if (!string.IsNullOrEmpty(sqlToExecute))
                {
                    reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                    Logger.Log("Fetched view info....");
                    if (reader != null)
                    {
                        while ((await reader.ReadAsync(token)))
                        {
                            objects.Add(new CompletionItem { Name = (String)reader[COLUMN_NAME], QuoteNeeded = UtilsBase.IdentifierNeedsQuotes((String)reader[COLUMN_NAME]), ObjectType = SchemaObjectType.Column, Owner = owner, ParentName = name });
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On cancellation, the columns gathered so far are returned. Any other exception
                // is rethrown.
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }
        #endregion
    }

    /// <summary>
    /// Metadata related to XmlTable
    /// </summary>
    class OracleXMLTableMetaData : OracleMetaData
    {
    }

    /// <summary>
    /// Metadat related to package
    /// </summary>
    class OraclePackageMetaData : OracleMetaData
    {

        #region Overrides
        public override async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider, DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                List<AdapterParameter> parameters = GetParameters(name, owner);
                String sqlToExecute = DescribeSQL.GetSQL("PACKAGEMETHODS", dbVersion);
                // This builds the clause that replaces the WHERECLAUSE placeholder, e.g. "...
                // <WHERECLAUSE> ..." becomes "... WHERE OBJECT_NAME = :NAME ...". If the template
                // has no placeholder, Replace leaves the SQL unchanged.
                String whereClause = ("WHERE " + OBJECT_NAME + " = :NAME");
                sqlToExecute = sqlToExecute.Replace(WHERECLAUSE, whereClause);
                string methodName = string.Empty;
                Logger.Log("Fetching package info....");
                DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, parameters, token);
                Logger.Log("Fetched package info.");
                // ParentName gets the quoted form when the package name needs quotes. The request
                // built below uses the unquoted name as ParentObject.
                string packageName = UtilsBase.IdentifierNeedsQuotes(name) ? UtilsBase.AddQuotes(name) : name;
                if (reader != null)
                {
                    while ((await reader.ReadAsync(token)))
                    {
                        // The direct cast throws InvalidCastException if PROCEDURE_NAME is DBNull.
                        methodName = (String)reader[PROCEDURE_NAME];

                        // A procedure name that appears on several rows yields a single item. The
                        // check is a linear scan, so the cost grows with the square of the method
                        // count.
                        if (!ItemExistinList(objects, methodName))
                        { 
                            objects.Add(new CompletionItem { Name = methodName, QuoteNeeded = UtilsBase.IdentifierNeedsQuotes(methodName), ObjectType = SchemaObjectType.PackageMethod,
                                Owner = owner, ParentName = packageName });
                        }
                    }
                }

                //fetch input outparams
                OraclePackageMethodMetaData packageProcpack = new OraclePackageMethodMetaData();
                // ParentObject and Schema describe the package. ObjectNameList receives every
                // method name gathered above.
                FetchMultipleObjectsRequestParameter multipleObjReq = new FetchMultipleObjectsRequestParameter();
                multipleObjReq.ObjectType = SchemaObjectType.PackageMethod;
                multipleObjReq.ParentObject = name;
                multipleObjReq.Schema = owner;
                foreach (CompletionItem object1 in objects)
                {
                    multipleObjReq.ObjectNameList.Add(object1.Name);
                }
                // A single call fetches the arguments for every collected method. The call is
                // still made when the package returned no methods.
                List<CompletionItem> packageObjects = await packageProcpack.FetchObjectsAsync(multipleObjReq, provider, connection, dbVersion, token);
                foreach (CompletionItem packageObject in objects)
                {
                    // Matching is by exact, case-sensitive name, and the first match is used.
                    // Methods without a match keep their existing MethodArgumentList.
                    CompletionItem dr = packageObjects.Find(packageItem => string.Equals(packageObject.Name, packageItem.Name));
                    if (dr != null)
                    {
                        packageObject.MethodArgumentList = dr.MethodArgumentList;
                    }
                }
            }
            catch (Exception)
            {
                // On cancellation, the methods collected before the exception are returned,
                // possibly without their argument lists. Any other exception is rethrown.
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }

        #endregion
    }

}
