using ZalraNia.Contract;

namespace ZalraNia.Services.ScriptExecutionService.Contracts
{
    /// <summary>
    /// Parameters of script/saveQueryResult: a query result written to a file
    /// </summary>
    public class SaveQueryResultRequestParams
    {
        public string OwnerUri { get; set; }

        public string QueryId { get; set; }

        /// <summary>
        /// Key of the result in Query.QueryResults. An unknown key saves nothing and raises no
        /// error.
        /// </summary>
        public string QueryResultId { get; set; }

        public string FilePath { get; set; }
    }

    /// <summary>
    /// script/saveQueryResult
    /// </summary>
    public class SaveQueryResultRequest
    {
        public static readonly RequestStronglyTyped<SaveQueryResultRequestParams, ScriptExecutionResponse> Type =
            RequestStronglyTyped<SaveQueryResultRequestParams, ScriptExecutionResponse>.GetInstance("script/saveQueryResult");
    }
}
