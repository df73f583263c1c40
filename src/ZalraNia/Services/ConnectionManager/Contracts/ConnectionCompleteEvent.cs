using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    /// <summary>
    /// Connection complete event parameters
    /// </summary>
    public class ConnectionCompleteRequestParameters
    {
        /// <summary>
        /// Error number from the connection request.
        /// </summary>
        public int ErrorNumber { get; set; }

        /// <summary>
        /// URI used to refer to a file in the connection service
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// connection id
        /// </summary>
        public string ConnectionId { get; set; }

        public string Messages { get; set; }

        /// <summary>
        /// Error message from the connection request. If null or empty, it can be assumed the
        /// request was successful. Only contains errors that can be immediately detected. This
        /// will fail for a bad host name or a timeout, but not for an invalid password.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Information about the connection.
        /// </summary>
        public ConnectionBriefInfo ConnectionSummary { get; set; }

        /// <summary>
        /// URI used to refer to a window in the connection service
        /// </summary>
        public string windowUri { get; set; }

        /// <summary> Schema for Intellisense </summary>
        public string currentSchema { get; set; }

        /// <summary> Connection string </summary>
        public string connectionString { get; set; }

        /// <summary>
        /// Type of this connection.
        /// </summary>
        public string Type { get; set; } = ConnectionUsageType.Default;
    }

    /// <summary>
    /// Sent once a connect attempt finishes, on failure as well as success. Per the ErrorMessage
    /// doc, an empty ErrorMessage marks success.
    /// </summary>
    public class ConnectionCompleteEvent
    {
        /// <summary>
        /// The method string is the identifier clients subscribe to. Renaming it breaks the
        /// protocol even though the C# code still compiles.
        /// </summary>
        public static readonly
            EventStronglyTyped<ConnectionCompleteRequestParameters> Event =
                EventStronglyTyped<ConnectionCompleteRequestParameters>.GetInstance("connection/complete");
    }
}
