using ZalraNia.Contract;

namespace ZalraNia.Services.LanguageService
{
    /// <summary>
    /// Offers completion from the metadata of the connected database
    /// </summary>
    class LanguageServiceProvider : IHostedService
    {
        public override void Initialize(ICommunicationManager commManager)
        {
        }
    }
}
