/*
 * Defines the request and response contract for generating a statement for a database object. The
 * static Type ties the method name dataExplorer/generateStatement to its parameter and response
 * types. The parameters identify the object by connection URI, schema, name and object type, and
 * add which kind of statement is wanted. The response reports a message type with a message text.
 */
using System;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;

namespace ZalraNia.ServerEventHandler
{
    public class DataExplorerGenerateStatementRequest
    {
        // Submit a generate statement (select or insert) request for an object.
        public static readonly
         RequestStronglyTyped<DataExplorerGenerateStatementParams, DataExplorerGenerateStatementResponse> Type =
            RequestStronglyTyped<DataExplorerGenerateStatementParams, DataExplorerGenerateStatementResponse>.
            GetInstance("dataExplorer/generateStatement");
    }

    public class DataExplorerGenerateStatementParams
    {
        // Unique identifier for a connection
        public string ConnectionUri
        {
            get;
            set;
        }

        // Schema name

        public string SchemaName
        {
            get;
            set;
        }

        // Object name

        public string ObjectName
        {
            get;
            set;
        }

        public OracleDDEXObjectTypes ObjectType
        {
            get;
            set;
        }

        public DataExplorerGenerateStatementType StatementType
        {
            get;
            set;
        }
    }

    public class DataExplorerGenerateStatementResponse
    {
        public DataExplorerGenerateStatementMessageType MessageType
        {
            set;
            get;
        }

        // Message
        public string Message
        {
            get;
            set;
        }
    }
}
