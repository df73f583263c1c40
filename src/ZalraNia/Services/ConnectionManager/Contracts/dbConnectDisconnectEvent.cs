/*
 * Defines the connection/dbConnectDisconnect event. For an owner URI, its parameters report a
 * Connected flag together with the user, data source, DBA privilege and connection ID, and whether
 * to show a message.
 */
using Newtonsoft.Json;
using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    public class dbConnectDisconnectEvent
    {
        public static readonly
            EventStronglyTyped<dbConnectDisconnectEventParams> Event =
                EventStronglyTyped<dbConnectDisconnectEventParams>.GetInstance("connection/dbConnectDisconnect");
    }

    public class dbConnectDisconnectEventParams
    {
        public string OwnerUri { get; set; }

        public bool Connected { get; set; }

        public string UserId { get; set; }

        public string DataSource { get; set; }

        public string DbaPrivilege { get; set; }

        public bool ShowMessage { get; set; }

        public string connectionId { get; set; }
    }
}
