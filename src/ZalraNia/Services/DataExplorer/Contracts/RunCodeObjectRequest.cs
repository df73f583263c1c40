using System;
using ZalraNia.Contract;
using Oracle.Tools.Shared.DataModel;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    /// <summary>
    /// Represents RunCodeObjectRequest
    /// </summary>
    public class RunCodeObjectRequest
    {
        /// <summary>
        /// This is the wire method name for running a procedure, function or package method.
        /// </summary>
        public static readonly RequestStronglyTyped<RunCodeObjectRequestParams, RunCodeObjectResponse> Type = RequestStronglyTyped<RunCodeObjectRequestParams, RunCodeObjectResponse>.GetInstance("dataExplorer/runCodeObject");
    }

    /// <summary>
    /// Represents RunCodeObject Response object
    /// </summary>
    public class RunCodeObjectResponse
    {
        /// <summary>
        /// Fetching object source message type
        /// </summary>
        public RunCodeObjectResponseMessageType MessageType { get; set; }

        /// <summary>
        /// [Optional] Fetching message to show 
        /// </summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// RunCodeObject Event parameters
    /// </summary>
    public class RunCodeObjectRequestParams
    {
        /// <summary>
        /// Unique identifier for the responding SqlEditor instance
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// The URI used to connect to the Oracle database for this document
        /// </summary>
        public string ConnectionUri { get; set; }

        /// <summary>
        /// This is the execution id that is forwarded to SQL*Plus.
        /// </summary>
        public string ExecutionId { get; set; }

        public string SchemaName { get; set; }

        public string ObjectName { get; set; }

        /// <summary>
        /// [Package Method] Parent object name
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// Type of Oracle object
        /// </summary>
        public OracleDDEXObjectTypes ObjectType { get; set; }

        /// <summary>
        /// ID for Package method
        /// </summary>
        public string MethodId { get; set; }

        /// <summary>
        /// Indicates whether this method is Function or Procedure
        /// </summary>
        public bool isProcedure { get; set; }
    }
}
