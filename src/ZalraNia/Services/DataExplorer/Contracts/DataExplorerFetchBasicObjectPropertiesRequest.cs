using Newtonsoft.Json;
using ZalraNia.Contract;
using Oracle.Tools.Shared.DataModel;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    public class DataExplorerFetchBasicObjectPropertiesRequest
    {
        /// <summary>
        /// The string is the wire method name that clients dispatch on, so renaming it breaks every
        /// caller. The params carry ObjectType and ParentName so package methods can be addressed.
        /// </summary>
        public static readonly RequestStronglyTyped<DataExplorerFetchBasicObjectPropertiesParams, DataExplorerFetchBasicObjectPropertiesResponse> Type = RequestStronglyTyped<DataExplorerFetchBasicObjectPropertiesParams, DataExplorerFetchBasicObjectPropertiesResponse>.GetInstance("dataExplorer/fetchBasicObjectProperties");
    }

    public class DataExplorerShowObjectDataRequest
    {
        /// <summary>
        /// This returns the same response type as fetchBasicObjectProperties but takes
        /// DataExplorerBasicObjectPropertiesParams, which carries ExecutionId and ShowDataFetchSize
        /// instead of ObjectType and ParentName.
        /// </summary>
        public static readonly RequestStronglyTyped<DataExplorerBasicObjectPropertiesParams, DataExplorerFetchBasicObjectPropertiesResponse> Type = RequestStronglyTyped<DataExplorerBasicObjectPropertiesParams, DataExplorerFetchBasicObjectPropertiesResponse>.GetInstance("dataExplorer/showObjectData");
    }

    /// <summary>
    /// These are the parameters for showObjectData. They have no ObjectType, so the object is
    /// identified only by SchemaName and ObjectName.
    /// </summary>
    public class DataExplorerBasicObjectPropertiesParams
    {
        /// <summary>
        /// Unique identifier for the responding SqlEditor instance
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// The URI used to connect to the Oracle database for this document
        /// </summary>
        public string ConnectionUri { get; set; }

        public string SchemaName { get; set; }

        public string ObjectName { get; set; }

        /// <summary>
        /// This identifies the execution that the shown data belongs to. It is passed through
        /// unchanged.
        /// </summary>
        public string ExecutionId { get; set; }

        /// <summary>
        /// ShowDataFetchSize
        /// This parameter needs to be sent to SqlEditor
        /// when we want to call ShowObjectData instead of RunCodeObject
        /// </summary>
        public int ShowDataFetchSize { get; set; }
    }

    /// <summary>
    /// This is the shared response for both fetchBasicObjectProperties and showObjectData.
    /// </summary>
    public class DataExplorerFetchBasicObjectPropertiesResponse
    {
        /// <summary>
        /// The setter is internal, so only code in this assembly can fill in the object.
        /// </summary>
        public DBObjectBasicProps Object { get; internal set; }
    }

    /// <summary>
    /// Represents Fetch Basic Object Properties Parameters
    /// </summary>
    public class DataExplorerFetchBasicObjectPropertiesParams
    {
        /// <summary>
        /// Unique identifier for the responding SqlEditor instance
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// The URI used to connect to the Oracle database for this document
        /// </summary>
        public string ConnectionUri { get; set; }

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
    }
}
