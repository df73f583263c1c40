using ZalraNia.Contract;

namespace ZalraNia.Services.DataExplorer
{
    /// <summary>
    /// Browses the objects of the connected databases
    /// </summary>
    class DataExplorerService : IHostedService
    {
        public override void Initialize(ICommunicationManager commManager)
        {
        }
    }
}
