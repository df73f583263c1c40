using ZalraNia.Contract;

namespace ZalraNia.Services.CodeNavigation
{
    /// <summary>
    /// Lists the symbols of the editor's scripts
    /// </summary>
    class CodeNavigationService : IHostedService
    {
        public override void Initialize(ICommunicationManager commManager)
        {
        }
    }
}
