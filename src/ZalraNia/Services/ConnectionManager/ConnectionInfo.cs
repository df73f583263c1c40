using ZalraNia.Services.ConnectionManager.Contracts;
using Oracle.Tools.Shared.DataModel;
using System.Threading;

namespace ZalraNia.Services.ConnectionManager
{
    /// <summary>
    /// A class that holds all info pertinent to a connection, including
    /// ... other info
    /// </summary>
    internal class ConnectionInfo
    {
        /// <summary>
        /// Gets or sets the ConnectionInfoStorage creates from ConnectionDetails.
        /// </summary>
        internal OracleConnectionInfoStorage ConnInfoStorage { get; set; }

        /// <summary>
        /// Gets or sets a string containing the DB session user ID
        /// </summary>
        internal string CurrentUser { get; set; }

        /// <summary>
        /// Cancellation token source used when connecting and canceling a connection
        /// </summary>
        internal CancellationTokenSource CancelTokenSrc { get; set; }

        /// <summary>
        /// Represents DataModelConnection object holding DataModel level connection information
        /// </summary>
        internal DataModelConnection DataModelConnection { get; set; }

        /// <summary>
        /// Represents wether the subscribers of this connection (windows) are notified or not.
        /// </summary>
        internal bool NotifiedSubscribers { get; set; }

        /// <summary>
        /// Represents wether the connection is disconnected or not. When a window unsubscribed
        /// from a connection, this is set to true so the connection is not actually closed as
        /// there are other names subscribed to the connection.
        /// </summary>
        internal bool Disconnected { get; set; }
    }
}
