using System;
using ZalraNia.Contract;
using Oracle.Tools.Shared.DataModel;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    public class DataExplorerSaveToDatabaseRequest
    {
        /// <summary>
        /// This is the wire method name for saving an object back to the database.
        /// </summary>
        public static readonly RequestStronglyTyped<DataExplorerSaveToDatabaseRequestParams, DataExplorerSaveToDatabaseResponse> Type = RequestStronglyTyped<DataExplorerSaveToDatabaseRequestParams, DataExplorerSaveToDatabaseResponse>.GetInstance("dataExplorer/saveToDatabase");
    }

    /// <summary>
    /// Represents SaveToDatabase request parameters
    /// </summary>
    public class DataExplorerSaveToDatabaseRequestParams
    {
        /// <summary>
        /// Represents Named Connection Uri
        /// </summary>
        public string FileUri { get; set; }

        /// <summary>
        /// Unique identifier for the responding SqlEditor instance
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// Type of Oracle object
        /// </summary>
        public OracleDDEXObjectTypes ObjectType { get; set; }

        /// <summary>
        /// Name of Oracle code object
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Oracle Schema owner of Code object 
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// Indicates the change date and timestamp of db object
        /// </summary>
        public string ModifiedDateTime { get; set; }

        /// <summary>
        /// This is sent together with ModifiedDateTime from the earlier fetch. The response's
        /// ModifiedDateTime is either the new timestamp or the one currently in the database.
        /// </summary>
        public bool CheckObjectState { get; set; }
    }

    /// <summary>
    /// Represents SaveToDatabase response parameters
    /// </summary>
    public class DataExplorerSaveToDatabaseResponse
    {
        /// <summary>
        /// Save to database message type
        /// </summary>
        public DataExplorerSaveToDatabaseMessageType MessageType { get; set; }

        /// <summary>
        /// [Optional] message to show 
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// New modified date and time of db object (if saved successfully)
        /// Otherwise, current date and time of db object returned from DB (if saving failed because it was changed)
        /// </summary>
        public string ModifiedDateTime { get; set; }
    }
}
