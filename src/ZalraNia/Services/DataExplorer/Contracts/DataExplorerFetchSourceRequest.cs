using Newtonsoft.Json;
using ZalraNia.Contract;
using Oracle.Tools.Shared.DataModel;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    public class DataExplorerFetchSourceRequest
    {
        /// <summary>
        /// This is the wire method name for fetching an object's source; changing it breaks
        /// clients.
        /// </summary>
        public static readonly RequestStronglyTyped<DataExplorerFetchSourceRequestParams, DataExplorerFetchSourceResponse> Type = RequestStronglyTyped<DataExplorerFetchSourceRequestParams, DataExplorerFetchSourceResponse>.GetInstance("dataExplorer/fetchSource");
    }

    /// <summary>
    /// Represents FetchSource request parameters
    /// </summary>
    public class DataExplorerFetchSourceRequestParams
    {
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
    }

    /// <summary>
    /// Represents FetchSource response parameters
    /// </summary>
    public class DataExplorerFetchSourceResponse
    {
        /// <summary>
        /// This is the object's source text. ModifiedDateTime should be kept with it so a later
        /// saveToDatabase can send it back.
        /// </summary>
        public string SourceText { get; set; }

        /// <summary>
        /// Indicates the change date and timestamp of db object
        /// </summary>
        public string ModifiedDateTime { get; set; }

        /// <summary>
        /// Fetching object source message type
        /// </summary>
        public DataExplorerFetchMessageType MessageType { get; set; }

        /// <summary>
        /// [Optional] Fetching message to show 
        /// </summary>
        public string Message { get; set; }
    }
}
