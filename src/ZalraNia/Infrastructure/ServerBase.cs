/*
 * Adds exit handling to the communication manager. Starting registers a listener for the exit
 * event and creates a fresh heartbeat; that handler stops the server and then completes the
 * heartbeat through Exit.
 */
namespace ZalraNia.Infrastructure
{
    using System.Threading.Tasks;
    using Contract;

    public abstract class ServerBase : CommunicationManager
    {
        private TaskCompletionSource<bool> heartbeat;

        protected ServerBase(ICommunicator serverCommComponent) : base(serverCommComponent)
        {

        }

        protected override Task Starting()
        {
            this.AddEventListenerHandler<dynamic>(ExitEvent.Event, this.HandleExitEventAsync);
            this.heartbeat = new TaskCompletionSource<bool>();            
            return Task.FromResult(true);
        }
        
        /// <summary>
        /// Stops the server when the client sends the exit event
        /// </summary>
        /// <param name="eventContext"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private async Task HandleExitEventAsync(IContext eventContext, dynamic parameters)
        {
            Logger.Log("We are in exit");
            await StopAsync();
            Logger.Log("Server is stopped.");
            Exit();
        }       

        public void Exit()
        {
            // The heartbeat can be completed only once per Starting; a second SetResult throws
            // InvalidOperationException.
            this.heartbeat.SetResult(true);
        }
    }
}
