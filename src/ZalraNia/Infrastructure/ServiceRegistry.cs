namespace ZalraNia.Infrastructure
{
    using ZalraNia.Contract;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    /// <summary>
    /// Service Registry Holds all the services available on the language server.
    /// Fetches services from the listed assemblies and manages the list of services
    /// </summary>
    internal class ServiceRegistry : IServiceRegistry
    {
        /// <summary>
        /// Hardcoded assemblies 
        /// </summary>
        protected List<string> AssemblyList { get; set; } = (new List<string> { Path.GetFileName(Assembly.GetExecutingAssembly().Location) });

        /// <summary>
        /// The local service list variable
        /// </summary>
        private List<IHostedService> serviceList = new List<IHostedService>();
        
        /// <summary>
        /// Latest list of services available, identified by 
        /// getting all the attributes of the sub classes from IHostService
        /// </summary>
        public IList<IHostedService> Services { get { return serviceList; } }

        /// <summary>
        /// Returns the service asked if available, else returns the default and nulll service in case not
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetService<T>()
        {
            // The match is on the exact runtime type. A subclass or interface given as T finds
            // nothing, and default(T) is returned.
            object ret = default(T);

            foreach (IHostedService service in this.Services)
            {
                if (typeof(T) == service.GetType())
                {
                    ret = service;
                    break;
                }
            }

            return (T)ret;
        }

        /// <summary>
        /// Private method to create the service list
        /// </summary>
        /// <returns>List of attributes declared as service type</returns>
        private IList<IHostedService> GetServices()
        {
            // The list is cleared first so that a repeated scan does not duplicate services.
            serviceList.Clear();

            foreach (string assemblyname in this.AssemblyList)
            {
                Logger.Log("Fetching Services from assembly " + assemblyname + "...");

                List<IHostedService> hostedServices = Factory.GetHostedServices<IHostedService>(assemblyname);

                if ((hostedServices != null) && hostedServices.Count > 0)
                {
                    serviceList.AddRange(hostedServices);
                }

                Logger.Log("Fetched Services from assembly.");
            }

            return serviceList;
        }

        /// <summary>
        /// Initializes all services.. Assumption to pass the server instance 
        /// which acts as a service manager interface
        /// </summary>
        /// <param name="communicationManager"></param>
        public void Initialize(ICommunicationManager communicationManager)
        {
            // The assemblies are scanned only on the first call. Later calls run Initialize again
            // on the same service instances.
            if (!this.isInitialized)
            {
                GetServices();
            }

            foreach (IHostedService service in this.Services)
            {
                service.Initialize(communicationManager);
            }

            // This is set only after every service has initialized, so an exception leaves the
            // registry uninitialized and the next call scans again.
            this.isInitialized = true;
        }

        private bool isInitialized;

        public async Task ServerInitializeRequestPropogatorAsync(InitializeRequest request)
        {
            // Each handler runs concurrently on the thread pool. The returned task completes when
            // all have finished and faults if any threw.
            await Task.WhenAll(this.Services.Select(service => Task.Run(() =>
            {
                service.InitializeRequestHandler(request);
            })).ToList());
        }        
    }
}
