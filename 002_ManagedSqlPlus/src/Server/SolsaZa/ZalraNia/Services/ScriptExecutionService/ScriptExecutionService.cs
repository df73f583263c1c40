using ZalraNia.Contract;

namespace ZalraNia.Services.ScriptExecutionService
{
    /// <summary>
    /// Runs the editor's scripts through the SQL*Plus engine
    /// </summary>
    class ScriptExecutionService : IHostedService
    {
        public override void Initialize(ICommunicationManager commManager)
        {
        }
    }
}
