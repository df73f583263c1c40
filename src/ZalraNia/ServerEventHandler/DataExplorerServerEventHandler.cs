/*
 * Defines the request and response contract for describing a database object. The static Type ties
 * the method name dataExplorer/describeObject to the parameter and response types, so messages can
 * be matched by that name. The parameters identify the object by connection URI, schema, name and
 * object type. The response reports a message type and message text.
 */
using System;
using Oracle.Management.Omo;
using Oracle.Tools.Shared.DataModel;
using ZalraNia.Contract;
using ZalraNia.Infrastructure;


namespace ZalraNia.ServerEventHandler
{
    public class DataExplorerDescribeObjectRequest
    {
        // Submit a "describe" request for an object.
        public static readonly
         RequestStronglyTyped<DataExplorerDescribeObjectParams, DataExplorerDescribeObjectResponse> Type =
            RequestStronglyTyped<DataExplorerDescribeObjectParams, DataExplorerDescribeObjectResponse>.
            GetInstance("dataExplorer/describeObject");
    }

    public class DataExplorerDescribeObjectParams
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
    }

    public class DataExplorerDescribeObjectResponse
    {
        public DataExplorerDescribeObjectMessageType MessageType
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
