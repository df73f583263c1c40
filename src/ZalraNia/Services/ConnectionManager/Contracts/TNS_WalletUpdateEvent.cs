/*
 * Defines the connection/tnsupdated event, whose parameters carry a TNS admin location, a wallet
 * file location and an Updated flag.
 */
using Newtonsoft.Json;
using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager.Contracts
{
    public class TNSAdminUpdatedEvent
    {
        public static readonly
            EventStronglyTyped<TNSAdminUpdatedEventParams> Event =
                EventStronglyTyped<TNSAdminUpdatedEventParams>.GetInstance("connection/tnsupdated");
    }

    public class TNSAdminUpdatedEventParams
    {
        public string TnsAdmin { get; set; }

        public string WalletFileLocation { get; set; }

        public bool Updated { get; set; }
    }
}
