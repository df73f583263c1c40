using ZalraNia.Contract;
using ZalraNia.Localization;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Connection request parameters
    /// </summary>
    public class ConnectRequestParameters
    {
        /// <summary>
        /// Gets or sets the owner URI. Used by two language extensions to scope their connection request(s)
        /// </summary>
        public string OwnerUri { get; set; }

        /// <summary>
        /// Gets or sets the new connection parameters
        /// </summary>
        public ConnectionProperties ConnectionAttributes { get; set; }

        /// <summary> Not used. </summary>
        public string WindowUri { get; set; }

        /// <summary>
        /// Specify if the connection arrives from viewlet main action or apibridge.
        /// Used in ConnectionService to determine if client auto-connect feature should be used.
        /// </summary>
        public ConnectionSource ConnectionSource { get; set; }

        /// <summary>
        /// Type of this connection.
        /// </summary>
        public string Type { get; set; } = ConnectionUsageType.Default;
    }

    public static class ConnectRequestParametersExtension
    {
        /// <summary>
        /// Validation for ConnectRequestParameters 
        /// </summary>
        public static bool Validate(this ConnectRequestParameters parameters, out string errMsg)
        {

            // Starts empty so that the final check returns true when no branch assigned a message.
            errMsg = string.Empty;
            // parameters is dereferenced without a null check, so callers must pass a non-null
            // object. Checks stop at the first failure, so only one message is reported.
            if (string.IsNullOrEmpty(parameters.OwnerUri))
            {
                errMsg = LocalizedResources.ErrorConnectionServiceNullRequestParamsOwnerUri;
            }
            else if (parameters.ConnectionAttributes == null)
            { 
                errMsg = LocalizedResources.ErrorConnectionServiceNullRequestParams;
            }
            else if (string.IsNullOrEmpty(parameters.ConnectionAttributes.ConnectionString))
            {
                // DataSource and UserID are required only when no connection string is given. With
                // ConnectionString set and DataSource empty, validation still passes.
                if (string.IsNullOrEmpty(parameters.ConnectionAttributes.DataSource))
                {
                    errMsg = LocalizedResources.ErrorConnectionServiceNullRequestParamsDataSource;
                }
                else if (string.IsNullOrEmpty(parameters.ConnectionAttributes.UserID))
                {
                    errMsg = LocalizedResources.ErrorConnectionServiceNullRequestParamsUserName;
                }
            }

            // Valid exactly when no branch assigned an error message.
            return string.IsNullOrEmpty(errMsg);
        }
    }
    
    public class ConnectionRequest
    {
        /// <summary>
        /// The method string is the identifier on the wire; the reply is a bool.
        /// </summary>
        public static readonly
            RequestStronglyTyped<ConnectRequestParameters, bool> Request =
                RequestStronglyTyped<ConnectRequestParameters, bool>.GetInstance("connection/connect");
    }

}
