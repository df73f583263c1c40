/*
 * Fetches completion items from the Oracle data dictionary. GetObjectsAsync either resolves one
 * object to its type and passes it to a per-type OracleMetaData reader for its members, or lists a
 * schema's objects and filters them in memory. For stand-alone procedures and package methods, the
 * METHODSARGS query of DescribeSQLs is given a WHERE condition and its rows are read by
 * ReadMethodArgumentsAsync. That method folds ALL_ARGUMENTS rows into one item per method, with an
 * argument list per overload. Each query disposes its reader; the readers rethrow errors unless
 * the token has been cancelled.
 */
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
    /// Answers completion from the database: the members of an object (the columns of a table or view, also
    /// through a synonym, the methods of a package, the parameters of a procedure or function) with the metadata
    /// classes of OracleDescribeCommandSupport, and the objects of a schema
    /// </summary>
    internal class OracleObjectMetaData
    {
        /// <summary>
        /// Binds the owner as :1. Rows arrive ordered by name and limited to the seven listed
        /// object types; the request's type and name filters are applied afterwards in C#.
        /// </summary>
        private const string SchemaObjectsSQL = "SELECT OBJECT_NAME, OBJECT_TYPE FROM ALL_OBJECTS WHERE OWNER = :1 AND OBJECT_TYPE IN "
            + "('TABLE', 'VIEW', 'SEQUENCE', 'PROCEDURE', 'PACKAGE', 'SYNONYM', 'FUNCTION') ORDER BY OBJECT_NAME";

        private readonly DatabaseVersion m_DBVersion;
        private readonly DbProvider m_Provider;

        /// <summary>
        /// The version chooses the DESCRIBE query text and the provider creates the
        /// ConnectionAdapter for every query this instance runs.
        /// </summary>
        public OracleObjectMetaData(DatabaseVersion dbVersion, DbProvider provider)
        {
            m_DBVersion = dbVersion;
            m_Provider = provider;
        }

        /// <summary>
        /// The members of the object name of the schema owner; with objType Invalid the object's type is looked up first.
        /// Empty when there is no such object or it has no members.
        /// </summary>
        public async Task<List<CompletionItem>> GetObjectsAsync(string name, string childObjectName, string owner, SchemaObjectType objType,
            DbConnection dbConnection, CancellationToken token)
        {
            // Invalid means the caller does not know the type, so one extra query resolves it
            // before a reader can be chosen.
            if (objType == SchemaObjectType.Invalid)
            {
                objType = await GetObjectTypeAsync(name, owner, dbConnection, token);
            }

            // Types without a reader, including an Invalid type left after a failed lookup, get an
            // empty list rather than an error.
            OracleMetaData metaData = GetMetaData(objType);
            if (metaData == null)
            {
                return new List<CompletionItem>();
            }

            Logger.Log(string.Format("Fetching members of {0} {1}.{2}", objType, owner, name), "GetObjectsAsync");
            // The version and provider held by this instance pass through, so the reader builds
            // its query for the same database.
            return await metaData.FetchObjectsAsync(name, childObjectName, owner, m_Provider, dbConnection, m_DBVersion, token);
        }

        /// <summary>
        /// The methods of the package ParentObject with their arguments when ObjectType is PackageMethod; otherwise
        /// the objects of the schema (of ObjectType unless it is Invalid, named in ObjectNameList unless it is empty)
        /// </summary>
        public async Task<List<CompletionItem>> GetObjectsAsync(FetchMultipleObjectsRequestParameter reqParameter, DbConnection dbConnection,
            CancellationToken token)
        {
            // Package methods are read from ALL_ARGUMENTS, not ALL_OBJECTS, so they skip the
            // schema query entirely.
            if (reqParameter.ObjectType == SchemaObjectType.PackageMethod)
            {
                return await new OraclePackageMethodMetaData().FetchObjectsAsync(reqParameter, m_Provider, dbConnection, m_DBVersion, token);
            }

            var objects = new List<CompletionItem>();
            var connAdapter = new ConnectionAdapter(m_Provider);
            // Only the schema is bound; the type and name filters are not part of the SQL.
            var parameters = new List<AdapterParameter> { new AdapterParameter(reqParameter.Schema, DbType.String) };
            Logger.Log("Fetching objects of schema " + reqParameter.Schema, "GetObjectsAsync");
            (DbDataReader reader, _) = await connAdapter.ExecuteQueryAdapterExtAsync(SchemaObjectsSQL, CommandType.Text, false, false, 0, -1,
                parameters, dbConnection, token);
            using (reader)
            {
                // Each row passes only if both filters pass. For example, with ObjectType Table
                // and ObjectNameList empty, a VIEW row is dropped and every TABLE row is kept.
                while (await reader.ReadAsync(token))
                {
                    string name = (string)reader["OBJECT_NAME"];
                    SchemaObjectType type = ToSchemaObjectType((string)reader["OBJECT_TYPE"]);
                    // A row whose OBJECT_TYPE parses to no enum member has type Invalid, and it is
                    // kept only when the request's ObjectType is Invalid too.
                    if ((reqParameter.ObjectType == SchemaObjectType.Invalid || reqParameter.ObjectType == type)
                        && (reqParameter.ObjectNameList.Count == 0 || reqParameter.ObjectNameList.Contains(name)))
                    {
                        // QuoteNeeded is taken from the name as returned by the dictionary.
                        objects.Add(new CompletionItem { Name = name, QuoteNeeded = UtilsBase.IdentifierNeedsQuotes(name), ObjectType = type, Owner = reqParameter.Schema });
                    }
                }
            }
            return objects;
        }

        /// <summary>
        /// The type of an object, with the ObjType query of the DESCRIBE catalogue; Invalid if there is none
        /// </summary>
        private async Task<SchemaObjectType> GetObjectTypeAsync(string name, string owner, DbConnection dbConnection, CancellationToken token)
        {
            var connAdapter = new ConnectionAdapter(m_Provider);
            // Name then owner, matching the :1 and :2 binds of the ObjType query.
            var parameters = new List<AdapterParameter> { new AdapterParameter(name, DbType.String), new AdapterParameter(owner, DbType.String) };
            (DbDataReader reader, _) = await connAdapter.ExecuteQueryAdapterExtAsync(DescribeSQLs.Instance.GetSQL("ObjType", m_DBVersion),
                CommandType.Text, false, false, 0, -1, parameters, dbConnection, token);
            using (reader)
            {
                // Only the first row is read; with no row, or an OBJECT_TYPE that names no enum
                // member, the result is Invalid and the caller returns an empty list.
                return await reader.ReadAsync(token) ? ToSchemaObjectType((string)reader["OBJECT_TYPE"]) : SchemaObjectType.Invalid;
            }
        }

        private static SchemaObjectType ToSchemaObjectType(string objectType)
        {
            // Parsing ignores case, so "TABLE" maps to the Table member; a multi-word type such as
            // "PACKAGE BODY" cannot match a member name and gives Invalid.
            return Enum.TryParse(objectType, true, out SchemaObjectType type) ? type : SchemaObjectType.Invalid;
        }

        private static OracleMetaData GetMetaData(SchemaObjectType objType)
        {
            // A new reader is created on every call; procedures and functions share one reader
            // because both come from ALL_ARGUMENTS with PACKAGE_NAME null.
            switch (objType)
            {
                case SchemaObjectType.Table:
                    return new OracleTableMetaData();
                case SchemaObjectType.View:
                    return new OracleViewMetaData();
                case SchemaObjectType.Synonym:
                    return new OracleSynonymMetaData();
                case SchemaObjectType.Package:
                    return new OraclePackageMetaData();
                case SchemaObjectType.Procedure:
                case SchemaObjectType.Function:
                    return new OracleProcedureMethodMetaData();
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Metadata of a stand-alone procedure or function: the procedure itself with its arguments
    /// </summary>
    class OracleProcedureMethodMetaData : OracleMetaData
    {
        public override async Task<List<CompletionItem>> FetchObjectsAsync(string name, string childObjectName, string owner, DbProvider provider,
            DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                // PACKAGE_NAME IS NULL keeps package subprograms that share the name out of the
                // result, so only the stand-alone procedure or function is read.
                string sqlToExecute = DescribeSQL.GetSQL("METHODSARGS", dbVersion).Replace(WHERECLAUSE, WHERE + "PACKAGE_NAME IS NULL AND " + OBJECT_NAME + BIND_NAME);
                Logger.Log("Fetching procedure/function arguments....");
                DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, GetParameters(name, owner), token);
                Logger.Log("Fetched procedure/function arguments.");
                await ReadMethodArgumentsAsync(reader, objects, owner, null, null, token);
            }
            catch (Exception)
            {
                // Once the token is cancelled, any failure is swallowed and the items gathered so
                // far are returned, which may be a partial list; any other failure reaches the
                // caller.
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }

        /// <summary>
        /// Reads the rows of the METHODSARGS query into one item per method (OBJECT_NAME), with its arguments by
        /// SUBPROGRAM_ID (one list per overload); a function's result is the argument RETURN. Only the methods named
        /// in methodNames when it is given.
        /// </summary>
        internal static async Task ReadMethodArgumentsAsync(DbDataReader reader, List<CompletionItem> methods, string owner, string parentName,
            List<string> methodNames, CancellationToken token)
        {
            using (reader)
            {
                while (await reader.ReadAsync(token))
                {
                    string methodName = (string)reader[OBJECT_NAME];
                    // Because && binds tighter than ||, a row is skipped when its method is not
                    // named in methodNames, or when DATA_LEVEL is above 0, which marks a row
                    // nested inside a composite argument rather than a top-level argument.
                    if (methodNames != null && !methodNames.Contains(methodName) || Convert.ToDecimal(reader[DATA_LEVEL]) > 0)
                    {
                        continue;
                    }

                    // A linear search by name; rows of one method arrive together because the
                    // query orders by OBJECT_NAME.
                    CompletionItem method = methods.Find(m => m.Name == methodName);
                    if (method == null)
                    {
                        method = new CompletionItem
                        {
                            Name = methodName,
                            QuoteNeeded = UtilsBase.IdentifierNeedsQuotes(methodName),
                            ObjectType = parentName != null ? SchemaObjectType.PackageMethod : SchemaObjectType.Procedure,
                            Owner = owner,
                            ParentName = parentName,
                            MethodArgumentList = new Dictionary<decimal, List<OracleParameter>>()
                        };
                        methods.Add(method);
                    }

                    // Overloads of one name differ in SUBPROGRAM_ID, so each overload gets its own
                    // argument list under that key.
                    decimal subprogramId = Convert.ToDecimal(reader[SUBPROGRAM_ID]);
                    if (!method.MethodArgumentList.TryGetValue(subprogramId, out List<OracleParameter> arguments))
                    {
                        arguments = new List<OracleParameter>();
                        method.MethodArgumentList.Add(subprogramId, arguments);
                    }

                    string argumentName = reader[ARGUMENT_NAME] as string;
                    string dataType = reader[TYPE_NAME] as string ?? reader[DATA_TYPE] as string;
                    // A subprogram without arguments still yields one row with neither name nor
                    // type; the method and its empty overload list have already been added above,
                    // so it still appears in the result.
                    if (argumentName == null && dataType == null)
                    {
                        continue;
                    }

                    string subName = reader[TYPE_SUBNAME] as string;
                    string direction = reader[IN_OUT] as string;
                    // An unnamed row at POSITION 0 is a function's return value and is stored as
                    // RETURN. Only stand-alone methods become Function; package methods keep
                    // PackageMethod.
                    if (argumentName == null && Convert.ToDecimal(reader[POSITION]) == 0)
                    {
                        argumentName = RETURN;
                        if (parentName == null)
                        {
                            method.ObjectType = SchemaObjectType.Function;
                        }
                    }
                    // TYPE_NAME wins over DATA_TYPE, and a subname is appended, so TYPE_NAME "PKG"
                    // with TYPE_SUBNAME "REC_T" gives "PKG.REC_T". A direction equal to IN_OUT2 is
                    // stored as IN_OUT1.
                    arguments.Add(new OracleParameter
                    {
                        Name = argumentName,
                        DataType = subName == null ? dataType : dataType + "." + subName,
                        Direction = direction == IN_OUT2 ? IN_OUT1 : direction
                    });
                }
            }
        }
    }

    /// <summary>
    /// Metadata of the methods of a package: their arguments
    /// </summary>
    class OraclePackageMethodMetaData : OracleMetaData
    {
        public override async Task<List<CompletionItem>> FetchObjectsAsync(FetchMultipleObjectsRequestParameter objectList, DbProvider provider,
            DbConnection connection, DatabaseVersion dbVersion, CancellationToken token)
        {
            List<CompletionItem> objects = new List<CompletionItem>();
            try
            {
                string sqlToExecute = DescribeSQL.GetSQL("METHODSARGS", dbVersion).Replace(WHERECLAUSE, WHERE + PACKAGE_NAME + BIND_NAME);
                Logger.Log("Fetching package method arguments....");
                DbDataReader reader = await ExecuteQuery(sqlToExecute, provider, connection, GetParameters(objectList.ParentObject, objectList.Schema), token);
                Logger.Log("Fetched package method arguments.");
                // The quoted form is stored as ParentName on every method, so it matches how the
                // package must be written in SQL.
                string packageName = UtilsBase.IdentifierNeedsQuotes(objectList.ParentObject) ? UtilsBase.AddQuotes(objectList.ParentObject) : objectList.ParentObject;
                // An empty ObjectNameList is passed as null, which keeps every method of the
                // package instead of none.
                await OracleProcedureMethodMetaData.ReadMethodArgumentsAsync(reader, objects, objectList.Schema, packageName,
                    objectList.ObjectNameList.Count > 0 ? objectList.ObjectNameList : null, token);
            }
            catch (Exception)
            {
                if (!token.IsCancellationRequested)
                    throw;
            }
            return objects;
        }
    }
}
