using ZalraNia.Contract;

namespace ZalraNia.Services.ConnectionManager
{
    /// <summary>
    /// Connects to databases and keeps the connections of the editor's scripts
    /// </summary>
    class ConnectionServiceProvider : IHostedService
    {
        public override void Initialize(ICommunicationManager commManager)
        {
        }
    }
}
