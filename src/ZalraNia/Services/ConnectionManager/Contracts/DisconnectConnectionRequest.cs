/*
 * Defines the connection/disconnect request; its parameters identify a connection by uri plus a
 * connection type that defaults to Default.
 */
using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    public class DisconnectRequestParameters
    {
        /// <summary>
        /// The lower-case uri here differs from the Uri member in the cancel-connect parameters.
        /// </summary>
        public string uri { get; set; }

        /// <summary>
        /// Type of this connection.
        /// </summary>
        public string Type { get; set; } = ConnectionUsageType.Default;

        public string WindowUri { get; set; }
    }

    public static class DisconnectRequestParametersExtension
    {
        /// <summary>
        /// Fails for null parameters or an empty uri; Type and WindowUri are not checked, so a null
        /// Type passes.
        /// </summary>
        public static  bool Validate(this DisconnectRequestParameters parameters)
        {
            bool isvalid = true;
            if (parameters == null || string.IsNullOrEmpty(parameters.uri))
            {
                isvalid = false;
            }
            return isvalid;
        }
    }
    public class DisconnectConnectionRequest
    {
        public static readonly
            RequestStronglyTyped<DisconnectRequestParameters, bool> Request =
                RequestStronglyTyped<DisconnectRequestParameters, bool>.GetInstance("connection/disconnect");
    }
}
