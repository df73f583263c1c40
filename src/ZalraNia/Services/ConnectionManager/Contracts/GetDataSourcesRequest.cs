using System.Collections.Generic;
using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Lists the data sources found at Location, which is the TNS directory URL.
    /// </summary>
    public class GetDataSourcesRequest
    {
        public static readonly
            RequestStronglyTyped<GetDataSourcesRequestParameters, GetDataSourcesResponse> Request =
                RequestStronglyTyped<GetDataSourcesRequestParameters, GetDataSourcesResponse>.GetInstance("connection/getDataSources");
    }

    public class GetDataSourcesRequestParameters
    {
        /// <summary> URL for the TNS directory. </summary>
        public string Location { get; set; }

        public string WindowUri { get; set; }

        /// <summary> URI to the file for which this TNS directory will be set. </summary>
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }
    }

    /// <summary>
    /// Carries the same identifying fields as the request, so a response can be matched to the
    /// request that produced it.
    /// </summary>
    public class GetDataSourcesResponse
    {
        public List<string> dataSources { get; set; }

        /// <summary> URL for the TNS directory. </summary>
        public string Location { get; set; }

        public string WindowUri { get; set; }

        /// <summary> URI to the file for which this TNS directory will be set. </summary>
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }
    }
}
