using System.Linq;
using System.Threading.Tasks;

namespace ZalraNia.Contract
{
    /// <summary>
    /// Represents the base class for all the service classes
    /// </summary>
    abstract class IHostedService
    {
        /// <summary>
        /// Intializes the hostface to the ZalraNia Process and inturn to VSCode UI Client
        /// </summary>
        /// <param name="commManager"></param>
        public abstract void Initialize(ICommunicationManager commManager);

        /// <summary>
        /// Performs the necessary tasks to shutdown service gracefully. This will be called by the host
        /// in a coordinated fashion to shut down all the registered services if not done by individual service itseld
        /// </summary>
        /// <returns>Mentions whether the necessary shutdown steps have been completed</returns>
        public virtual Task<bool> ShutdownAsync()
        {
            // Reports shutdown as finished at once. Services with work to release override this.
            return Task.FromResult<bool>(true);
        }

        /// <summary>
        /// Initial request comes from client being awaited for initlization of the each individual actual services providing the service/functionality
        /// by the host.
        /// The actual services need to explicitly implement that Initlization request and its processing 
        /// </summary>
        /// <param name="initRequest"></param>
        public virtual Task InitializeRequestHandler(InitializeRequest initRequest)
        {
            // Already-completed no-op task. The int only gives FromResult a type; callers see a
            // plain Task.
            return Task.FromResult<int>(0);
        }
    }
}
