using System.Collections.Generic;
using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    public class GetSchemasRequestParameters
    {
        public string WindowUri { get; set; }

        // Do not remove this. This is required by SQL Language services.
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }

        /// <summary>
        /// Supplies the credentials used to list the schemas. The response reports the user
        /// actually used.
        /// </summary>
        public ConnectionProperties ConnectionAttributes { get; set; }
    }

    /// <summary>
    /// ErrorMessage is filled in when the connection fails, per its comment.
    /// </summary>
    public class GetSchemasResponse
    {
        public List<string> Schemas { get; set; }

        public string WindowUri { get; set; }

        // Do not remove this. This is required by SQL Language services.
        public string OwnerUri { get; set; }

        public string ExecutionId { get; set; }

        // Returns the user ID used to get the schema list;
        public string UserIdUsedToConnect { get; set; }

        // Return the error message if connection failed.
        public string ErrorMessage { get; set; }
    }

    public class GetSchemasRequest
    {
        public static readonly
            RequestStronglyTyped<GetSchemasRequestParameters, GetSchemasResponse> Request =
                RequestStronglyTyped<GetSchemasRequestParameters, GetSchemasResponse>.GetInstance("connection/getSchemas");
    }
}
