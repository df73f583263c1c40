using Newtonsoft.Json;
using ZalraNia.Contract;
using Oracle.Tools.Shared.DataModel;
using System;

namespace ZalraNia.Services.DataExplorer.Contracts
{
    public class DataExplorerGetObjectsRequest
    {
        /// <summary>
        /// This is the wire method name for listing objects of one OracleDDEXObjectTypes value.
        /// </summary>
        public static readonly RequestStronglyTyped<DataExplorerGetObjectsRequestParams, DataExplorerGetObjectsResponse> Type = RequestStronglyTyped<DataExplorerGetObjectsRequestParams, DataExplorerGetObjectsResponse>.GetInstance("dataExplorer/getObjects");
    }

    /// <summary>
    /// Represents GetObjects Request Parameters
    /// </summary>
    public class DataExplorerGetObjectsRequestParams
    {
        /// <summary>
        /// Unique identifier for the responding SqlEditor instance 
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// Type of Oracle object
        /// </summary>
        public OracleDDEXObjectTypes Type { get; set; }

        /// <summary>
        /// Restrictions (filtering options) for objects of a given Type.
        /// For example, Restrictions for objects of Tables type might be the following:
        /// Restrictions = new string[] { null, "SAMPLE_SCHEMA", "EMPLOYEES" }
        /// </summary>
        public OracleDDEXRestriction[] Restrictions { get; set; }

        /// <summary>
        /// Sorting option for objects (Ascending or Descending) 
        /// </summary>
        private string Sort { get; set; } = string.Empty;
    }

    /// <summary>
    /// DbObject extends the library DatabaseObject with the definer and, for package methods, the
    /// parent name.
    /// </summary>
    public class DbObject : Oracle.Management.Omo.DatabaseObject
    {
        /// <summary>
        /// [Detail] The object definer's name
        /// Property: Owner
        /// Oracle type: VARCHAR2(128 byte)
        /// Is nullable: NO
        /// </summary>
        public string DefinerName { get; set; }

        /// <summary>
        /// [Package Method] Parent object name
        /// </summary>
        public string ParentName { get; set; }
    }

    /// <summary>
    /// Represents GetObject Response
    /// </summary>
    public class DataExplorerGetObjectsResponse
    {
        /// <summary>
        /// The elements are typed as object, so one array can hold any of the contract types, such
        /// as Table, Synonym or DbObject. Newtonsoft serializes each element by its runtime type.
        /// </summary>
        public Object[] Objects { get; set; }

        /// <summary>
        /// When MessageType reports a problem, Message holds text to show and Objects may not be
        /// filled.
        /// </summary>
        public DataExplorerGetObjectsMessageType MessageType { get; set; }

        public string Message { get; set; }
    }
}
